namespace FacturaElectronica
{
    /// <summary>
    /// Document type of an invoice: letter, name, voucher code and whose favour it is in, as
    /// Sistema.ObtenerTipoFactura maps them.
    /// </summary>
    public class TipoFactura
    {
        public string ID { set; get; }

        public string Letra { set; get; }

        public string Nombre { set; get; }

        public string Codigo { set; get; }

        public string NuestroVuestroFavor { set; get; }
    }
}
