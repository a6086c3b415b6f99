/*
 * Holds one advance receipt's data in five read-write properties, each passing values straight to
 * and from its own private field with no checks or conversion.
 */
using System;

namespace FacturaElectronica
{
    public class ReciboAdelanto
    {
        private string Numero_Recibo;
        private string Descripción;
        /// <summary>
        /// Kept as text, unlike the decimal balance, so nothing here parses it or ties it to
        /// Valor_Saldo.
        /// </summary>
        private string valor_recibo;
        private Decimal _Valor_Saldo;
        /// <summary>
        /// Stays DateTime.MinValue until Fecha is set.
        /// </summary>
        private DateTime fecha_rec;

        public string Numero
        {
            get { return Numero_Recibo; }
            set { Numero_Recibo = value; }
        }
        public string Descripcion
        {
            get { return Descripción; }
            set { Descripción = value; }
        }
        public string Valor
        {
            get { return valor_recibo; }
            set { valor_recibo = value; }
        }
        public decimal Valor_Saldo
        {
            get { return _Valor_Saldo; }
            set { _Valor_Saldo = value; }
        }
        public DateTime Fecha
        {
            get { return fecha_rec; }
            set { fecha_rec = value; }
        }
    }
}
