namespace FacturaElectronica
{
    /// <summary>
    /// One levy of an invoice, a row of grvfac.xml.
    /// </summary>
    public class Gravamen
    {
        public string Descripcion { set; get; }

        public decimal Valor { set; get; }
    }
}
