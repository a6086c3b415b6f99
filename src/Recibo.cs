/*
 * Holds one receipt: header values, client data and a list of ItemRecibo lines, all as settable
 * properties. Sistema fills it from the receipt XML files, storing amounts as decimal and dates
 * already formatted as text, and either attaches it to a Factura or returns it directly.
 */
using System.Collections.Generic;
using Common;
using BaseDatos;
using Jeans.ExcelWriter;
using System.Data.OleDb;

namespace FacturaElectronica
{
    public class Recibo
    {
        public int ID { set; get; }

        public string Interno{set;get;}

        public string CUITUsuario{set;get;}
        
        public string CUITCliente{set;get;}

        public string INTDescripcion { set; get; }

        public decimal INTDEBE { set; get; }

        public decimal INTMHABER { set; get; }

        public string NombreCliente { set; get; }

        public string CondicionIVACliente { set; get; }

        public string LocalidadCliente { set; get; }

        public string DireccionCliente { set; get; }
        
        public string NroFactura { set; get; }
        
        public string FechaFactura { set; get; }

        public string INTFUPD { set; get; }

        public string TipoFactura { set; get; }

        public string INTIVAA { set; get; }

        public string INTIVAB { set; get; }

        public string INTORD { set; get; }

        public string CCCIDX { set; get; }

        public string ADLTCE { set; get; }

        public string IMPUTAR { set; get; }

        /// <summary>
        /// Starts as an empty list in the constructor, so the detail reader can call Add straight
        /// away without a null check.
        /// </summary>
        public List<ItemRecibo> Detalle { set; get; }

        public Recibo()
        {
            Detalle = new List<ItemRecibo>();
        }       
        
    }
}
