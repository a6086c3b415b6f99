namespace FacturaElectronica
{
    /// <summary>
    /// One cheque of a receipt, a row of recibo_detalle.xml.
    /// </summary>
    public class ItemRecibo
    {
        public string CHKNRO { set; get; }

        public string CHKBAN { set; get; }

        public decimal CHKVLR { set; get; }
    }
}
