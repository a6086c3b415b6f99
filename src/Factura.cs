using System.Collections.Generic;

namespace FacturaElectronica
{
    /// <summary>
    /// Invoice read from impresion_factura.xml and the files of its concepts, charges, levies and
    /// advances. Fields stay null or zero when their attribute is absent from the file.
    /// </summary>
    public class Factura
    {
        public string Interno { set; get; }

        public string CUITCliente { set; get; }

        public string CUITUsuario { set; get; }

        public string NombreCliente { set; get; }

        public string Domicilio { set; get; }

        public string Localidad { set; get; }

        public string CondicionIVA { set; get; }

        public string NroFactura { set; get; }

        public string Descripcion { set; get; }

        public string FechaFactura { set; get; }

        public string CodigoBarra { set; get; }

        public string CAE { set; get; }

        public string VencimientoCAE { set; get; }

        public string cbu { set; get; }

        public decimal TotalGravado { set; get; }

        public decimal TotalNoGravado { set; get; }

        public decimal TotalGravamenes { set; get; }

        public decimal SubTotal { set; get; }

        public decimal Total { set; get; }

        public decimal Exento { set; get; }

        public decimal Anticipo { set; get; }

        public decimal TotalIVA { set; get; }

        public decimal SaldoFavor { set; get; }

        public decimal TotalExento { set; get; }

        public decimal TotalGravadoConIVA { set; get; }

        public bool SumarNoGravados { set; get; }

        public bool TieneGravamenes { set; get; }

        public bool miPyme { set; get; }

        public TipoFactura TipoFactura { set; get; }

        public Recibo Recibo { set; get; }

        public List<ReciboAdelanto> Recibos { set; get; }

        public List<Gravamen> Gravamenes { set; get; }

        public List<DatoFactura> DatosFactura { set; get; }

        public List<Gasto> GastosExentos { set; get; }

        public List<Gasto> GastosGravados { set; get; }

        public List<Gasto> GastosGravadosConIVA { set; get; }

        public List<Gasto> GastosNoGravados { set; get; }

        public Factura()
        {
            // Created here so the readers can add rows without a null check; an invoice with no
            // file for a list keeps it empty.
            Recibos = new List<ReciboAdelanto>();
            Gravamenes = new List<Gravamen>();
            DatosFactura = new List<DatoFactura>();
            GastosExentos = new List<Gasto>();
            GastosGravados = new List<Gasto>();
            GastosGravadosConIVA = new List<Gasto>();
            GastosNoGravados = new List<Gasto>();
        }
    }
}
