namespace FacturaElectronica
{
    /// <summary>
    /// One charge of an invoice, a row of gstfac.xml.
    /// </summary>
    public class Gasto
    {
        public string Concepto { set; get; }

        public int id { set; get; }

        public int Nro { set; get; }

        public decimal ValorConcepto { set; get; }
    }
}
