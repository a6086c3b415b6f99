namespace FacturaElectronica
{
    /// <summary>
    /// One concept of an invoice, a row of datfac.xml; its value is kept as the file's text.
    /// </summary>
    public class DatoFactura
    {
        public int Numero { set; get; }

        public string Nombre { set; get; }

        public string Valor { set; get; }
    }
}
