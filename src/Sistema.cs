/*
 * Builds Factura and Recibo objects from XML files in the process's current directory, maps
 * invoice type IDs to codes and hands mail sending to clsMail. ObtenerFactura runs the invoice
 * readers in a set order, then the receipt header and detail readers, each filling its part of the
 * object passed by ref; ObtenerRecibo runs the three receipt readers alone. Each reader skips a
 * missing file, loads it with no XML resolver and walks the row elements of its data element,
 * header readers keeping only the last row. One shared instance holds the connection settings,
 * cached clsAccess and Linea marker.
 */
using System;
using System.Web;
using System.Xml;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Common;
using BaseDatos;
using Web;

namespace FacturaElectronica
{
    /// <summary>
    /// Esta clase implementa el patron singleton y contiene los métodos encargados
    /// de interactuar con los archivos XML generados por el sistema de gestión.
    /// </summary>
    public class Sistema
    {
        #region "Singleton"

        /// <summary>
        /// Instancia de la clase
        /// </summary>
        private static Sistema Instancia;

        /// <summary>
        /// Obtiene la instancia de esta clase
        /// </summary>
        public static Sistema getInstancia
        {
            // The first read creates the instance; later reads find Instancia non-null and return
            // that stored object, so Linea and the connection settings set through one caller are
            // seen by the next.
            get
            {
                if (Instancia == null)
                {
                    Instancia = new Sistema();
                }
                return Instancia;
            }
        }

        /// <summary>
        /// Constructor privado.
        /// </summary>
        private Sistema()
        {
        }

        #endregion
        #region "Propiedades"

        /// <summary>
        /// Propiedad que indica la cadena de conexión
        /// </summary>
        private string conn;
        /// <summary>
        /// Only read when ObtenerConexion first builds its clsAccess, so it must be set before that
        /// call; a later change does not reach the cached object.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return conn;
            }
            set
            {
                conn = value;
            }
        }

        /// <summary>
        /// Propiedad que indica el año de la licencia de Office
        /// </summary>
        private int añoOffice;
        /// <summary>
        /// Goes to the clsAccess constructor together with ConnectionString and follows the same
        /// rule of being set before first use.
        /// </summary>
        public int AñoOffice
        {
            get
            {
                return añoOffice;
            }
            set
            {
                añoOffice = value;
            }
        }

        /// <summary>
        /// Cached connection object, null until ObtenerConexion first runs and then kept for the
        /// life of the singleton.
        /// </summary>
        private BaseDatos.clsAccess Access;
        /// <summary>
        /// Creates the clsAccess from the current ConnectionString and AñoOffice only while the
        /// cached field is null; every later call returns that same object, whatever the properties
        /// hold by then.
        /// </summary>
        private BaseDatos.clsAccess ObtenerConexion()
        {
            if (Access == null)
            {
                Access = new BaseDatos.clsAccess(ConnectionString, AñoOffice);
            }
            return Access;
        }

        private string linea;
        /// <summary>
        /// Progress marker overwritten, not appended, by the entry methods and by each reader at
        /// its start and end. After an exception the value left behind is the last marker reached,
        /// e.g. ExisteDatos means the data file was found but not even its first row was added.
        /// </summary>
        public string Linea
        {
            get
            {
                return linea;
            }
            set
            {
                linea = value;
            }
        }
        #endregion
        /// <summary>
        /// Obtener un Objeto de tipo Factura
        /// </summary>
        public Factura ObtenerFactura()
        {
            // Set before any file is touched, so a failure before the first reader writes its own
            // marker still shows this entry point.
            this.Linea = "ObtenerFactura";
            Factura Factura = new Factura();
            // The receipt is filled as a separate object by its own readers and only attached to
            // the invoice at the end.
            Recibo Recibo = new Recibo();
            // All file names are relative, so File.Exists and Load resolve them against the
            // process's current directory; a reader whose file is missing returns without changes
            // and nothing reports it.
            string XmlDatos = "datfac.xml";
            string XmlGravamenes = "grvfac.xml";
            string XmlGastos = "gstfac.xml";
            string XmlImpresionFactura = "impresion_factura.xml";
            string XmlAdelantos = "adlint.xml";
            string XmlReciboCabecera = "recibo_cabecera.xml";
            string XmlReciboDetalle = "recibo_detalle.xml";
            // The header goes first because LeerGastosXML reads Factura.CondicionIVA and
            // Factura.TipoFactura.Letra, which this reader sets from impresion_factura.xml; moving
            // the expenses step earlier would have it read them before they are filled.
            this.LeerImpresionXML(XmlImpresionFactura, ref Factura);
            // Each label is written after its reader returns, so it names the last step that
            // completed; the readers' own markers fall between these.
            this.Linea = "ObtenerFactura-LeerImpresionXML";
            this.LeerDatosXML(XmlDatos, ref Factura);
            this.Linea = "ObtenerFactura-LeerDatosXML";
            this.LeerGastosXML(XmlGastos, ref Factura);
            this.Linea = "ObtenerFactura-LeerGastosXML";
            this.LeerGravamenesXML(XmlGravamenes, ref Factura);
            this.Linea = "ObtenerFactura-LeerGravamenes";
            this.LeerAdelantosXML(XmlAdelantos, ref Factura);
            this.Linea = "ObtenerFactura-LeerAdelantos";
            // Only the receipt header and detail are read here; recibo_cliente.xml is read by
            // ObtenerRecibo alone, so the client fields of this Recibo are not filled from that
            // file.
            this.LeerReciboCabeceraXML(XmlReciboCabecera, ref Recibo);
            this.Linea = "ObtenerFactura-ReciboCabecera";
            this.LeerReciboDetalleXML(XmlReciboDetalle, ref Recibo);
            this.Linea = "ObtenerFactura-ReciboDetalle";
            // Attached last, so Factura.Recibo points to the fully read receipt; the advances read
            // above went to Factura.Recibos, a separate collection.
            Factura.Recibo = Recibo;
            return Factura;
        }

        /// <summary>
        /// Obtener un Objeto de tipo Recibo
        /// </summary>
        public Recibo ObtenerRecibo()
        {
            // Reads the same receipt header and detail files as ObtenerFactura plus the client
            // file into a new Recibo, without building a Factura. When the header or client file
            // exists it must hold at least one row element, or its reader throws.
            Recibo Recibo = new Recibo();
            string XmlReciboCabecera = "recibo_cabecera.xml";
            string XmlReciboDetalle = "recibo_detalle.xml";
            string XmlReciboCliente = "recibo_cliente.xml";
            this.LeerReciboCabeceraXML(XmlReciboCabecera, ref Recibo);
            this.Linea = "ObtenerFactura-ReciboCabecera";
            this.LeerReciboDetalleXML(XmlReciboDetalle, ref Recibo);
            this.Linea = "ObtenerFactura-ReciboDetalle";
            this.LeerReciboClienteXML(XmlReciboCliente, ref Recibo);
            this.Linea = "ObtenerFactura-ReciboCliente";
            return Recibo;
        }

        /// <summary>
        /// Appends one ItemRecibo to Recibo.Detalle per row element; a row lacking CHKNRO, CHKBAN
        /// or CHKVLR still adds an item with that field at its default. The list is never cleared,
        /// so reading into the same Recibo twice duplicates every line.
        /// </summary>
        private void LeerReciboDetalleXML(string ReciboDetalleXML, ref Recibo Recibo)
        {            
            if (File.Exists(ReciboDetalleXML))
            {
                XmlDocument Documento = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities the file may
                // reference.
                Documento.XmlResolver = null;
                Documento.Load(ReciboDetalleXML);
                // The root element must be named xml; otherwise Raiz is null and the loop below
                // throws on Raiz.ChildNodes.
                XmlNode Raiz = Documento.SelectSingleNode("xml");
                XmlNode Data = null;

                // Every child is checked and Data is overwritten each time, so with several data
                // elements the last one is used; children with other names are ignored.
                foreach (XmlNode nodo in Raiz.ChildNodes)
                {
                    if (nodo.LocalName == "data")
                        Data = nodo;
                }

                // A file without a data element adds nothing.
                if (Data != null)
                {
                    foreach (XmlNode nodo in Data.ChildNodes)
                    {
                        if (nodo.LocalName == "row")
                        {
                            XmlNode nodoChequeNumero = nodo.Attributes.GetNamedItem("CHKNRO");
                            XmlNode nodoChequeBanco = nodo.Attributes.GetNamedItem("CHKBAN");
                            XmlNode nodoChequeValor = nodo.Attributes.GetNamedItem("CHKVLR");
                            ItemRecibo ItemRecibo = new ItemRecibo();
                            if (nodoChequeNumero != null)
                            {
                                ItemRecibo.CHKNRO = nodoChequeNumero.Value;
                            }
                            if(nodoChequeBanco != null)
                            {
                                ItemRecibo.CHKBAN = nodoChequeBanco.Value;
                            }
                            if (nodoChequeValor != null)
                            {
                                // The dot is swapped for a comma before decimal.Parse, which uses
                                // the current culture, so that culture is expected to use the
                                // comma as decimal separator: "1500.50" becomes "1500,50", read
                                // there as 1500.50.
                                ItemRecibo.CHKVLR = decimal.Parse(nodoChequeValor.Value.Replace(".", ","));
                            }
                            
                            Recibo.Detalle.Add(ItemRecibo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies client name, address, locality and IVA condition from the last row of
        /// recibo_cliente.xml into the Recibo; attributes that are absent leave the matching
        /// property untouched.
        /// </summary>
        private void LeerReciboClienteXML(string ReciboClienteXML, ref Recibo Recibo)
        {            
            if (File.Exists(ReciboClienteXML))
            {
                XmlDocument Documento = new XmlDocument();
                Documento.XmlResolver = null;
                Documento.Load(ReciboClienteXML);
                XmlNode Raiz = Documento.SelectSingleNode("xml");
                XmlNode Data = null;

                XmlNode nodoenlazado;
                foreach (XmlNode nodo in Raiz.ChildNodes)
                {
                    if (nodo.LocalName == "data")
                        Data = nodo;
                }

                // Stays null when there is no data element or it has no row children, and the
                // attribute reads below then throw.
                nodoenlazado = null;
                if (Data != null)
                {
                    foreach (XmlNode nodo in Data.ChildNodes)
                    {
                        if (nodo.LocalName == "row")
                        {
                            // Each row replaces the previous one, so only the last row's
                            // attributes are used.
                            nodoenlazado = nodo;
                        }
                    }
                }
                XmlNode nodoNombre1 = nodoenlazado.Attributes.GetNamedItem("nombre");
                // XML attribute names are case-sensitive, so both spellings are looked up; if a
                // row carries both, the capitalized value is assigned second and wins, and the
                // same holds for the address.
                XmlNode nodoNombre2 = nodoenlazado.Attributes.GetNamedItem("Nombre");
                XmlNode nodoDomicilio1 = nodoenlazado.Attributes.GetNamedItem("domicilio");
                XmlNode nodoDomicilio2 = nodoenlazado.Attributes.GetNamedItem("Domicilio");
                XmlNode nodoLocalidad = nodoenlazado.Attributes.GetNamedItem("localidad");
                XmlNode nodoCondIva = nodoenlazado.Attributes.GetNamedItem("condivafact");
                if (nodoNombre1 != null)
                {
                    Recibo.NombreCliente = nodoNombre1.Value;
                }
                if (nodoNombre2 != null)
                {
                    Recibo.NombreCliente = nodoNombre2.Value;
                }
                if (nodoDomicilio1 != null)
                {
                    Recibo.DireccionCliente = nodoDomicilio1.Value;
                }
                if (nodoDomicilio2 != null)
                {
                    Recibo.DireccionCliente = nodoDomicilio2.Value;
                }
                if (nodoLocalidad != null)
                {
                    Recibo.LocalidadCliente = nodoLocalidad.Value;
                }
                if (nodoCondIva != null)
                {
                    // The code is upper-cased before each comparison, so "m" and "M" both give
                    // Monotributista; a value outside S, N, M, E, F and X keeps
                    // CondicionIVACliente as it was.
                    if (nodoCondIva.Value.ToUpper() == "S")
                    {
                        Recibo.CondicionIVACliente = "Responsable inscripto";
                    }
                    else if (nodoCondIva.Value.ToUpper() == "N")
                    {
                        Recibo.CondicionIVACliente = "Responsable no inscripto";
                    }
                    else if (nodoCondIva.Value.ToUpper() == "M")
                    {
                        Recibo.CondicionIVACliente = "Monotributista";
                    }
                    else if (nodoCondIva.Value.ToUpper() == "E")
                    {
                        Recibo.CondicionIVACliente = "Exento";
                    }
                    else if (nodoCondIva.Value.ToUpper() == "F")
                    {
                        Recibo.CondicionIVACliente = "Consumidor Final";
                    }
                    else if (nodoCondIva.Value.ToUpper() == "X")
                    {
                        Recibo.CondicionIVACliente = "Exento con IVA";
                    }
                }
            }
        }

        
        /// <summary>
        /// Fills the receipt header (numbers, CUITs, amounts, invoice reference and dates) from the
        /// last row of recibo_cabecera.xml; absent attributes leave their property unchanged.
        /// </summary>
        private void LeerReciboCabeceraXML(string ReciboCabeceraXML, ref Recibo Recibo)
        {
            if (File.Exists(ReciboCabeceraXML))
            {
                // Written only when the file exists, so its absence leaves the caller's previous
                // marker in place.
                Linea = "ExisteReciboCabecera";

                XmlDocument Documento = new XmlDocument();
                Documento.XmlResolver = null;
                Documento.Load(ReciboCabeceraXML);
                XmlNode Raiz = Documento.SelectSingleNode("xml");
                XmlNode Data = null;

                XmlNode nodoenlazado;
                
                foreach (XmlNode nodo in Raiz.ChildNodes)
                {
                    if (nodo.LocalName == "data")
                        Data = nodo;
                }

                // Null unless a data element with at least one row exists, and the attribute reads
                // below depend on it.
                nodoenlazado = null;
                if (Data != null)
                {
                    foreach (XmlNode nodo in Data.ChildNodes)
                    {
                        if (nodo.LocalName == "row")
                        {
                            nodoenlazado = nodo;
                        }
                    }
                }


                XmlNode nodoINTNRO = nodoenlazado.Attributes.GetNamedItem("INTNRO");
                XmlNode nodoCliCuit = nodoenlazado.Attributes.GetNamedItem("CLICUIT");
                XmlNode nodoUsrCuit = nodoenlazado.Attributes.GetNamedItem("USRSNRCUIT");
                XmlNode nodoIntDesc = nodoenlazado.Attributes.GetNamedItem("INTDESC");
                XmlNode nodoIntHaber = nodoenlazado.Attributes.GetNamedItem("INTHABER");
                XmlNode nodoDebe = nodoenlazado.Attributes.GetNamedItem("INTDEBE");
                XmlNode nodoFacNro = nodoenlazado.Attributes.GetNamedItem("FACNRO");
                XmlNode nodoFacFecha = nodoenlazado.Attributes.GetNamedItem("FACFECHA");
                XmlNode nodoFacTip = nodoenlazado.Attributes.GetNamedItem("FACTIP");
                XmlNode nodoINTFUPD = nodoenlazado.Attributes.GetNamedItem("INTFUPD");
                XmlNode nodoINTIVAA = nodoenlazado.Attributes.GetNamedItem("INTIVAA");
                XmlNode nodoINTIVAB = nodoenlazado.Attributes.GetNamedItem("INTIVAB");
                XmlNode nodoINTORD = nodoenlazado.Attributes.GetNamedItem("INTORD");
                XmlNode nodoCCCIDX = nodoenlazado.Attributes.GetNamedItem("CCCIDX");
                XmlNode nodoADLTCE = nodoenlazado.Attributes.GetNamedItem("ADLTCE");
                XmlNode nodoIMPUTAR = nodoenlazado.Attributes.GetNamedItem("IMPUTAR");

                    if (nodoINTNRO != null)
                    {
                        Recibo.Interno = nodoINTNRO.Value;
                    }
                    if (nodoCliCuit != null)
                    {
                        Recibo.CUITCliente = nodoCliCuit.Value;
                    }
                    if (nodoUsrCuit != null)
                    {
                        Recibo.CUITUsuario = nodoUsrCuit.Value;
                    }
                    if (nodoIntDesc != null)
                    {
                        Recibo.INTDescripcion = nodoIntDesc.Value;
                    }                    
                    if (nodoIntHaber != null)
                    {
                        // The INTHABER attribute feeds the INTMHABER property. Both amounts turn a
                        // dot into a comma before a current-culture parse, as in "250.75" to
                        // "250,75", and non-numeric text throws FormatException.
                        Recibo.INTMHABER = decimal.Parse(nodoIntHaber.Value.Replace(".", ","));
                    }
                    if (nodoDebe != null)
                    {
                        Recibo.INTDEBE = decimal.Parse(nodoDebe.Value.Replace(".", ","));
                    }     
                    if (nodoFacNro != null)
                    {
                        Recibo.NroFactura = nodoFacNro.Value;
                    }
                    if (nodoFacTip != null)
                    {
                        Recibo.TipoFactura = nodoFacTip.Value;
                    }
                    if (nodoFacFecha != null)
                    {
                        DateTime fecha;
                        // TryParse uses the current culture; text it cannot read leaves
                        // FechaFactura unset instead of throwing, and INTFUPD below follows the
                        // same rule.
                        if (DateTime.TryParse(nodoFacFecha.Value, out fecha))
                        {
                            // In a custom format the slash stands for the culture's date
                            // separator, so the text is day, month and four-digit year joined by
                            // that separator.
                            Recibo.FechaFactura = String.Format("{0:dd/MM/yyyy}", fecha);                            
                        }   
                    }
                    if (nodoINTFUPD != null)
                    {
                        DateTime fecha;
                        if (DateTime.TryParse(nodoINTFUPD.Value, out fecha))
                        {
                            Recibo.INTFUPD = String.Format("{0:dd/MM/yyyy}", fecha);
                        }   
                    }
                    if (nodoINTIVAA != null)
                    {
                        Recibo.INTIVAA = nodoINTIVAA.Value;
                    }
                    if (nodoINTIVAB != null)
                    {
                        Recibo.INTIVAB = nodoINTIVAB.Value;
                    }
                    if (nodoINTORD != null)
                    {
                        Recibo.INTORD = nodoINTORD.Value;
                    }     
                    if (nodoCCCIDX != null)
                    {
                        Recibo.CCCIDX = nodoCCCIDX.Value;
                    }   
                    if (nodoADLTCE != null)
                    {
                        Recibo.ADLTCE = nodoADLTCE.Value;
                    }
                    if (nodoIMPUTAR != null)
                    {
                        Recibo.IMPUTAR = nodoIMPUTAR.Value;
                    }       
                    // Same marker text that LeerImpresionXML writes at its end.
                    Linea = "ImpresionLeida";
            }
        }

        /// <summary>
        /// Método que obtiene los datos del archivo XML donde se guardan los adelantos de la factura
        /// </summary>
        /// <param name="AdelantosXML"></param>
        /// <param name="Factura"></param>
        protected internal void LeerAdelantosXML(string AdelantosXML, ref Factura Factura)
        {
            // Adds one ReciboAdelanto per row to Factura.Recibos. Unlike the header readers it
            // needs no row: an empty data element just adds nothing, and Linea becomes
            // AdelantosLeido after each row added.
            if (File.Exists(AdelantosXML))
            {
                Linea = "ExisteAdelantos";
                XmlDocument Documento = new XmlDocument();
                Documento.XmlResolver = null;
                Documento.Load(AdelantosXML);
                XmlNode Raiz = Documento.SelectSingleNode("xml");
                XmlNode Data = null;

                foreach (XmlNode nodo in Raiz.ChildNodes)
                {
                    if (nodo.LocalName == "data")
                        Data = nodo;
                }
                if (Data != null)
                {
                    foreach (XmlNode nodo in Data.ChildNodes)
                    {
                        if (nodo.LocalName == "row")
                        {
                            ReciboAdelanto Recibo = new ReciboAdelanto();                            
                            XmlNode nodoFacNro = nodo.Attributes.GetNamedItem("FACNRO");
                            XmlNode nodoFacFecha = nodo.Attributes.GetNamedItem("FACFECHA");
                            XmlNode nodoDescConcepto = nodo.Attributes.GetNamedItem("ADLDESC");
                            XmlNode nodoValorConcepto = nodo.Attributes.GetNamedItem("ADLVALOR");
                            XmlNode nodoValorSaldo = nodo.Attributes.GetNamedItem("ADLVALOR_TOTAL");                            
                            if (nodoFacFecha != null)
                            {
                                // DateTime.Parse throws FormatException on text the current
                                // culture cannot read, unlike the TryParse used for header dates,
                                // so one bad FACFECHA stops the whole read.
                                Recibo.Fecha = DateTime.Parse(nodoFacFecha.Value);
                            }
                            if (nodoFacNro != null)
                            {
                                Recibo.Numero = nodoFacNro.Value;
                            }
                            if (nodoDescConcepto != null)
                            {
                                Recibo.Descripcion = nodoDescConcepto.Value;
                            }
                            if (nodoValorConcepto != null)
                            {
                                // Valor is kept as text with a comma decimal mark and at most
                                // three decimals, cut rather than rounded: "1500.5" gives
                                // "1500,5", "1500.56" gives "1500,56" and "1500.5678" gives
                                // "1500,567".
                                string S = nodoValorConcepto.Value;

                                if (S.Contains("."))
                                {
                                    // Only the first two pieces are used, so text with several
                                    // dots such as "1.234.56" becomes "1,234"; a trailing dot as
                                    // in "15." gives "15,".
                                    string[] partes = S.Split('.');
                                    // Fractions of three or more digits are cut to three; with
                                    // exactly two digits Substring(0, 2) returns them unchanged,
                                    // and a single digit skips this block.
                                    if(partes[1].Length>1)
                                    {
                                        if (partes[1].Length > 2)
                                        {
                                            partes[1] = partes[1].Substring(0, 3);
                                        }
                                        else
                                        {
                                            partes[1] = partes[1].Substring(0, 2);
                                        }
                                    }
                                    Recibo.Valor = String.Format("{0},{1}", partes[0], partes[1]);
                                }
                                else
                                {
                                    // Without a dot the text is stored verbatim, so a value
                                    // already written with a comma keeps it.
                                    Recibo.Valor = S;
                                }
                                
                            }
                            if (nodoValorSaldo != null)
                            {
                                // The total, unlike Valor, is parsed to decimal after the same
                                // dot-to-comma swap, with no cut of its decimals.
                                Recibo.Valor_Saldo = decimal.Parse(nodoValorSaldo.Value.Replace(".", ","));
                            }
                            // Every row is added even when all five attributes are missing, giving
                            // an advance with default values.
                            Factura.Recibos.Add(Recibo);
                            Linea = "AdelantosLeido";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Método que obtiene los datos del archivo XML donde se guardan los gravámenes de la factura
        /// </summary>
        /// <param name="GravamenesXML"></param>
        /// <param name="Factura"></param>
        private void LeerGravamenesXML(string GravamenesXML, ref Factura Factura)
        {
            // Adds one Gravamen per row to Factura.Gravamenes with its description and amount;
            // Linea becomes GravamenesLeidos after each row.
            if (File.Exists(GravamenesXML))
            {
                Linea = "ExisteGravamenes";

                XmlDocument Documento = new XmlDocument();
                Documento.XmlResolver = null;
                Documento.Load(GravamenesXML);
                XmlNode Raiz = Documento.SelectSingleNode("xml");
                XmlNode Data = null;
              
                foreach (XmlNode nodo in Raiz.ChildNodes)
                {
                    if (nodo.LocalName == "data")
                        Data = nodo;
                }

                if (Data != null)
                {
                    foreach (XmlNode nodo in Data.ChildNodes)
                    {
                        if (nodo.LocalName == "row")
                        {
                            Gravamen Gravamen = new Gravamen();
                            XmlNode nodoRowName = nodo.Attributes.GetNamedItem("GRVDESC");
                            XmlNode nodoRowValue = nodo.Attributes.GetNamedItem("GRVVALOR");
                            if (nodoRowName != null)
                            {
                                Gravamen.Descripcion=nodoRowName.Value;
                            }
                            // After the dot-to-comma swap "10.5" becomes "10,5", which a
                            // comma-decimal current culture reads as ten and a half.
                            if (nodoRowValue != null)
                            {
                                // An exponent value such as "1.5E-05" is read in scientific notation.
                                Gravamen.Valor= decimal.Parse (nodoRowValue.Value.Replace(".", ","), NumberStyles.Number | NumberStyles.AllowExponent);
                            }
                            Factura.Gravamenes.Add(Gravamen);
                            
                            Linea = "GravamenesLeidos";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Método que obtiene los datos del archivo XML donde se guardan los conceptos de la factura
        /// </summary>
        /// <param name="DatosXML"></param>
        /// <param name="Factura"></param>
        private void LeerDatosXML(string DatosXML, ref Factura Factura)
        {
            // Adds one DatoFactura per row (number, name, value) to Factura.DatosFactura; like the
            // other list readers it appends without clearing.
            if (File.Exists(DatosXML))
            {
                Linea = "ExisteDatos";

                XmlDocument Documento = new XmlDocument();
                Documento.XmlResolver = null;
                Documento.Load(DatosXML);
                XmlNode Raiz = Documento.SelectSingleNode("xml");
                XmlNode Data = null;

                foreach (XmlNode nodo in Raiz.ChildNodes)
                {
                    if (nodo.LocalName == "data")
                        Data = nodo;
                }

                if (Data != null)
                {
                    foreach (XmlNode nodo in Data.ChildNodes)
                    {
                        if (nodo.LocalName == "row")
                        {
                            DatoFactura Datos = new DatoFactura();
                            XmlNode nodoCptoNro = nodo.Attributes.GetNamedItem("CPTONRO");
                            XmlNode nodoCptoDesc = nodo.Attributes.GetNamedItem("CPTODESC");
                            XmlNode nodoValorConcepto = nodo.Attributes.GetNamedItem("CPTOVALOR");
                            if (nodoCptoNro != null)
                            {
                                // Convert.ToInt32 accepts only whole-number text, so a CPTONRO
                                // such as "3.0" throws FormatException.
                                Datos.Numero = Convert.ToInt32(nodoCptoNro.Value);
                            }
                            if (nodoCptoDesc != null)
                            {
                                Datos.Nombre = nodoCptoDesc.Value;
                            }
                            if (nodoValorConcepto != null)
                            {
                                // The value is stored as the raw attribute text, with no
                                // dot-to-comma swap and no parsing, unlike the amounts in the
                                // other readers.
                                Datos.Valor =nodoValorConcepto.Value;
                            }
                            Factura.DatosFactura.Add(Datos);
                            Linea = "DatosLeidos";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Método que obtiene los datos del archivo XML donde se guardan los gastos de la factura
        /// </summary>
        /// <param name="GastosXML"></param>
        /// <param name="Factura"></param>
        private void LeerGastosXML(string GastosXML, ref Factura Factura)
        {
            // Reads expense rows and sorts each by its GSTIVA flag: E into GastosExentos, S into
            // GastosGravados, N into GastosNoGravados. Exempt and taxed rows also add to running
            // totals, with 21 percent IVA added depending on the invoice's IVA condition and
            // letter, so the header must already be read.
            if (File.Exists(GastosXML))
            {
                Linea = "ExisteGastos";

                XmlDocument Documento = new XmlDocument();
                Documento.XmlResolver = null;
                Documento.Load(GastosXML);
                XmlNode Raiz = Documento.SelectSingleNode("xml");
                XmlNode Data = null;

                foreach (XmlNode nodo in Raiz.ChildNodes)
                {
                    if (nodo.LocalName == "data")
                        Data = nodo;
                }

                if (Data != null)
                {
                    foreach (XmlNode nodo in Data.ChildNodes)
                    {
                        if (nodo.LocalName == "row")
                        {
                            Gasto Gasto = new Gasto();
                            XmlNode nodoGastoDesc = nodo.Attributes.GetNamedItem("GSTDESC");
                            XmlNode nodoGastoValor = nodo.Attributes.GetNamedItem("GSTVALOR");
                            XmlNode nodoGastoIVA = nodo.Attributes.GetNamedItem("GSTIVA");
                            XmlNode nodoRowID = nodo.Attributes.GetNamedItem("GSTNRO");
                            XmlNode nodoID = nodo.Attributes.GetNamedItem("ID");
                            if (nodoGastoDesc != null)
                            {
                                Gasto.Concepto = nodoGastoDesc.Value;
                            }
                            // Gasto.id comes from the ID attribute, while Gasto.Nro below comes
                            // from GSTNRO; the two are read independently.
                            if(nodoID != null)
                            {
                                Gasto.id = Convert.ToInt32(nodoID.Value);
                            }
                            if (nodoGastoValor != null)
                            {
                               
                                // The amount is cut to at most three decimals the same way as in
                                // LeerAdelantosXML, then converted under the current culture:
                                // "99.9999" becomes "99,999", read as 99.999 in a comma-decimal
                                // culture.
                                string S = nodoGastoValor.Value;

                                if (S.Contains("."))
                                {
                                    string[] partes = S.Split('.');
                                    if (partes[1].Length > 1)
                                    {
                                        if (partes[1].Length > 2)
                                        {
                                            partes[1] = partes[1].Substring(0, 3);
                                        }
                                        else
                                        {
                                            partes[1] = partes[1].Substring(0, 2);
                                        }
                                    }
                                    Gasto.ValorConcepto = Convert.ToDecimal(String.Format("{0},{1}", partes[0], partes[1]));
                                }
                                else
                                {
                                    // Text without a dot goes straight to Convert.ToDecimal under
                                    // the current culture.
                                    Gasto.ValorConcepto = Convert.ToDecimal(nodoGastoValor.Value);
                                }
                            }
                            if (nodoRowID != null)
                            {
                                // Commas are removed before the integer conversion, so "1,234"
                                // becomes 1234.
                                Gasto.Nro = Convert.ToInt32(nodoRowID.Value.Replace(",", ""));
                            }
                            // Starts empty, so a row without GSTIVA, or with any flag other than
                            // E, S or N, is read but added to no list or total.
                            string GstIVA = "";
                            if (nodoGastoIVA != null)
                            {
                                GstIVA = nodoGastoIVA.Value;
                            }
                            // E and S are tested by separate ifs; since one value cannot equal
                            // both, at most one branch runs per row.
                            if (GstIVA == "E")
                            {
                                Factura.GastosExentos.Add(Gasto);
                                // A separate Gasto carries the amount used for the total, so the
                                // object already stored in GastosExentos keeps the net value; this
                                // copy is not stored in any list.
                                Gasto gastoExento = new Gasto();
                                gastoExento.Concepto = Gasto.Concepto;
                                gastoExento.ValorConcepto = Gasto.ValorConcepto;
                                // Factura.CondicionIVA must be non-null here, since Trim is called
                                // on it. For an exempt client the 21 percent is added: 100 becomes
                                // 100 + 100 * 21 / 100 = 121, and 121 goes into TotalExento.
                                if (Factura.CondicionIVA.Trim().ToUpper() == "EXENTO")
                                {
                                    decimal IVA = 21;
                                    gastoExento.ValorConcepto = Gasto.ValorConcepto + (Gasto.ValorConcepto * IVA / 100);
                                }
                                Factura.TotalExento += gastoExento.ValorConcepto;
                            }
                            // Taxed rows keep the net amount in GastosGravados and a copy in
                            // GastosGravadosConIVA, the copy's value being summed into
                            // TotalGravadoConIVA.
                            if (GstIVA == "S")
                            {
                                Factura.GastosGravados.Add(Gasto);
                                Gasto gastoIVA = new Gasto();
                                gastoIVA.Concepto = Gasto.Concepto;
                                gastoIVA.ValorConcepto = Gasto.ValorConcepto;
                                // IVA is added unless the client's condition is EXENTO (trimmed,
                                // case ignored) or the invoice letter is B; e.g. 200 becomes 242
                                // on an A invoice and stays 200 on a B invoice.
                                // Factura.TipoFactura must be set for this check to run.
                                if (Factura.CondicionIVA.Trim().ToUpper() != "EXENTO" && Factura.TipoFactura.Letra != "B")
                                {
                                    decimal IVA = 21;
                                    gastoIVA.ValorConcepto = Gasto.ValorConcepto + (Gasto.ValorConcepto * IVA / 100);
                                }
                                Factura.GastosGravadosConIVA.Add(gastoIVA);
                                Factura.TotalGravadoConIVA += gastoIVA.ValorConcepto;
                            }
                            else if (GstIVA == "N")
                            {
                                // Non-taxed rows only join their list; no total is updated for
                                // them.
                                Factura.GastosNoGravados.Add(Gasto);
                            }
                            Linea = "GastosLeidos";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Método que obtiene los datos del archivo XML donde se guardan los datos de la cabecera de la factura
        /// </summary>
        /// <param name="ImpresionXML"></param>
        /// <param name="Factura"></param>
        private void LeerImpresionXML(string ImpresionXML, ref Factura Factura)
        {
            // Reads the invoice header from the last row of impresion_factura.xml: client and
            // issuer data, document number and dates, totals, CAE, bar code and type. Absent
            // attributes leave their property as it was, except for the derived and flag values
            // noted below.
            if (File.Exists(ImpresionXML))
            {
                Linea = "ExisteImpresion";

                XmlDocument Documento = new XmlDocument();
                Documento.XmlResolver = null;
                Documento.Load(ImpresionXML);
                XmlNode Raiz = Documento.SelectSingleNode("xml");
                XmlNode Data = null;

                foreach (XmlNode nodo in Raiz.ChildNodes)
                {
                    if (nodo.LocalName == "data")
                        Data = nodo;
                }

                // Null unless a data element holds at least one row; only the last row is kept,
                // and the attribute reads below require one.
                XmlNode nodoenlazado = null;
                if (Data != null)
                {
                    foreach (XmlNode nodo in Data.ChildNodes)
                    {
                        if (nodo.LocalName == "row")
                        {
                            nodoenlazado = nodo;
                        }
                    }
                }
                XmlNode nodoIntNro = nodoenlazado.Attributes.GetNamedItem("INTERNO");
                XmlNode nodoCliCuit = nodoenlazado.Attributes.GetNamedItem("CLICUIT");
                XmlNode nodoUsrCuit = nodoenlazado.Attributes.GetNamedItem("USRSNRCUIT");
                XmlNode nodoNombre = nodoenlazado.Attributes.GetNamedItem("NOMBRE_CLIENTE");
                XmlNode nodoDomicilio = nodoenlazado.Attributes.GetNamedItem("DOMICILIO");
                XmlNode nodoLocalidad = nodoenlazado.Attributes.GetNamedItem("LOCALIDAD");
                XmlNode nodoVencimientoCAE = nodoenlazado.Attributes.GetNamedItem("VENCIMIENTO_CAE");
                XmlNode nodoCondIVA = nodoenlazado.Attributes.GetNamedItem("CONDICIONIVA");
                XmlNode nodoNroFactura = nodoenlazado.Attributes.GetNamedItem("DOCUMENTO_NUMERO");
                XmlNode nodoDESC = nodoenlazado.Attributes.GetNamedItem("DESCRIPCION");
                XmlNode nodoFecha = nodoenlazado.Attributes.GetNamedItem("DOCUMENTO_FECHA");
                XmlNode nodoTotalNeto = nodoenlazado.Attributes.GetNamedItem("NETO_GRAVADO_TOTAL");
                XmlNode nodoTotalNoGravados = nodoenlazado.Attributes.GetNamedItem("NETO_NO_GRAVADO_TOTAL");
                XmlNode nodoTotalGravamenes = nodoenlazado.Attributes.GetNamedItem("GRAVAMENES_TOTAL");
                XmlNode nodoTotalAnticipos = nodoenlazado.Attributes.GetNamedItem("TOTAL_ANTICIPOS");
                XmlNode nodoTotalIVA = nodoenlazado.Attributes.GetNamedItem("IVA_TOTAL");
                XmlNode nodoBarCode = nodoenlazado.Attributes.GetNamedItem("CODIGO_BARRAS");
                XmlNode nodoCAE = nodoenlazado.Attributes.GetNamedItem("CAE");
                XmlNode nodoTipoFactura = nodoenlazado.Attributes.GetNamedItem("DOCUMENTO_TIPO_FACTURA");
                XmlNode nodoSumaGravamenes = nodoenlazado.Attributes.GetNamedItem("SUMA_GRAVAMENES");
                XmlNode nodoSumaNoGravados = nodoenlazado.Attributes.GetNamedItem("SUMARNOGRAVADOS");
                XmlNode nodoFactTotal = nodoenlazado.Attributes.GetNamedItem("FACTURA_TOTAL");
                XmlNode nodoTotalExento = nodoenlazado.Attributes.GetNamedItem("EXENTO_TOTAL");
                XmlNode nodoMiPYME = nodoenlazado.Attributes.GetNamedItem("MIPYME");
                XmlNode nodoCBU = nodoenlazado.Attributes.GetNamedItem("CBU");
                
                    if (nodoIntNro != null)
                    {
                        Factura.Interno = nodoIntNro.Value;
                    }
                    if (nodoCliCuit != null)
                    {
                        Factura.CUITCliente = nodoCliCuit.Value;
                    }
                    if (nodoUsrCuit != null)
                    {
                        Factura.CUITUsuario = nodoUsrCuit.Value;
                    }
                    if (nodoNombre != null)
                    {
                        Factura.NombreCliente = nodoNombre.Value;
                    }
                    if (nodoDomicilio != null)
                    {
                        Factura.Domicilio = nodoDomicilio.Value;
                    }
                    if (nodoLocalidad != null)
                    {
                        Factura.Localidad = nodoLocalidad.Value;
                    }
                    if (nodoCondIVA != null)
                    {
                        // This raw text is what LeerGastosXML later trims and compares with
                        // EXENTO.
                        Factura.CondicionIVA = nodoCondIVA.Value;
                    }
                    if (nodoNroFactura != null)
                    {
                        Factura.NroFactura = nodoNroFactura.Value;
                    }
                    if (nodoDESC != null)
                    {
                        Factura.Descripcion = nodoDESC.Value;
                    }
                    if (nodoSumaNoGravados != null)
                    {
                        // Only an exact "S" sets the flag; any other value, lowercase "s"
                        // included, clears it, and a missing attribute leaves it unchanged.
                        if (nodoSumaNoGravados.Value == "S")
                        {
                            Factura.SumarNoGravados = true;
                        }
                        else
                        {
                            Factura.SumarNoGravados = false;
                        }
                    }                    
                    if (nodoFecha != null)
                    {
                        DateTime fecha;
                        // An unreadable date leaves FechaFactura unset rather than throwing; the
                        // text uses the culture's date separator.
                        if (DateTime.TryParse(nodoFecha.Value, out fecha))
                        {
                            Factura.FechaFactura = String.Format("{0:dd/MM/yyyy}", fecha);
                        }
                    }
                    if (nodoTotalNeto != null)
                    {
                        // Each total turns a dot into a comma before decimal.Parse under the
                        // current culture; "1000.50" gives 1000.50 in a comma-decimal culture, and
                        // unparsable text throws.
                        Factura.TotalGravado = decimal.Parse(nodoTotalNeto.Value.Replace(".", ","));
                    }
                    if (nodoTotalNoGravados != null)
                    {
                        Factura.TotalNoGravado = decimal.Parse(nodoTotalNoGravados.Value.Replace(".", ","));
                    }
                    if (nodoTotalGravamenes != null)
                    {
                        Factura.TotalGravamenes = decimal.Parse(nodoTotalGravamenes.Value.Replace(".", ","));
                    }
                    // Computed after both totals are parsed and reassigned on every call, even
                    // when the attributes are missing; e.g. TotalGravado 1000 and TotalNoGravado
                    // 50 give 1050.
                    Factura.SubTotal = Factura.TotalGravado + Factura.TotalNoGravado;
                    if (nodoFactTotal != null)
                    {
                        // The logged Pre value is whatever Total held before this read, and Pos
                        // the value just parsed.
                        Log.Add("Pre: " + Factura.Total.ToString());
                        Factura.Total = decimal.Parse(nodoFactTotal.Value.Replace(".", ","));
                        Log.Add("Pos: " + Factura.Total.ToString());
                    }      
                    if (nodoTotalExento != null)
                    {
                        Factura.Exento = decimal.Parse(nodoTotalExento.Value.Replace(".", ","));
                    }
                    if(nodoTotalAnticipos!=null)
                    {
                        Factura.Anticipo = decimal.Parse(nodoTotalAnticipos.Value.Replace(".", ","));
                    }
                    if (nodoTotalIVA != null)
                    {
                        Factura.TotalIVA = decimal.Parse(nodoTotalIVA.Value.Replace(".", ","));
                    }
                    // Computed after Total and Anticipo are read so both are current; with Total
                    // 1210 and Anticipo 200 it is 1010, and it is reassigned on every call.
                    Factura.SaldoFavor = Factura.Total - Factura.Anticipo;
                    if (nodoBarCode != null)
                    {
                        Factura.CodigoBarra = nodoBarCode.Value;
                    }
                    if (nodoCAE != null)
                    {
                        Factura.CAE = nodoCAE.Value;
                    }      
                    if (nodoVencimientoCAE != null)
                    {
                        DateTime fecha;
                        if (DateTime.TryParse(nodoVencimientoCAE.Value, out fecha))
                        {
                            Factura.VencimientoCAE = String.Format("{0:dd/MM/yyyy}", fecha);
                        }
                    }
                    // Without DOCUMENTO_TIPO_FACTURA, TipoFactura is left as it was, and
                    // LeerGastosXML reads its Letra for every S row. A missing MIPYME attribute is
                    // passed as "N", which selects the standard code set.
                    if (nodoTipoFactura != null)
                    {
                        if (nodoMiPYME != null)
                        {
                            Factura.TipoFactura = ObtenerTipoFactura(nodoMiPYME.Value, nodoTipoFactura.Value);
                        }
                        else
                        {
                            Factura.TipoFactura = ObtenerTipoFactura("N", nodoTipoFactura.Value);
                        }
                    }
                    // A header without SUMA_GRAVAMENES has no levies to add.
                    if (nodoSumaGravamenes != null && nodoSumaGravamenes.Value == "S")
                    {
                        Factura.TieneGravamenes = true;
                    }
                    else
                    {
                        Factura.TieneGravamenes = false;
                    }
                    // miPyme is only ever set to true here; a value other than "S" leaves it as it
                    // was.
                    if (nodoMiPYME != null)
                    {
                        if (nodoMiPYME.Value == "S")
                        {
                            Factura.miPyme = true;
                        }
                    }
                    if (nodoCBU != null)
                    {
                        Factura.cbu = nodoCBU.Value;
                    }
                    // Reached only when no earlier step threw, so a leftover ExisteImpresion
                    // points into the parsing above.
                    Linea = "ImpresionLeida";
            }
        }

        /// <summary>
        /// Maps a type ID to letter, name, code and NUESTRO or VUESTRO label, using the MiPyme code
        /// set when miPyme is exactly "S" and the standard set otherwise. Letra starts as the ID
        /// itself, so an unknown ID such as "X" returns Letra "X", Nombre "Factura" and Codigo left
        /// unassigned.
        /// </summary>
        public TipoFactura ObtenerTipoFactura(string miPyme, string ID)
        {
            TipoFactura TipoFactura = new TipoFactura();
            TipoFactura.ID = ID;
            TipoFactura.Letra = ID;
            TipoFactura.Nombre = "Factura";
            // Defaults hold for unknown IDs; M invoices and debit notes keep "NUESTRO".
            TipoFactura.NuestroVuestroFavor = "NUESTRO";

            // Compared exactly, so "s" falls to the standard set. Example: ("S", "NCA") gives
            // Letra A, Nota de Credito, code 203 and VUESTRO, while ("N", "NCA") gives code 03.
            if (miPyme == "S")
            {

                switch (ID)
                {
                    case "A":
                        TipoFactura.Letra = "A";
                        TipoFactura.Nombre = "Factura";
                        // Codes are strings, which keeps leading zeros such as those in "01" and
                        // "051".
                        TipoFactura.Codigo = "201";
                        TipoFactura.NuestroVuestroFavor = "NUESTRO";
                        break;
                    case "B":
                        TipoFactura.Letra = "B";
                        TipoFactura.Nombre = "Factura";
                        TipoFactura.Codigo = "206";
                        TipoFactura.NuestroVuestroFavor = "NUESTRO";
                        break;
                    case "C":
                        TipoFactura.Letra = "C";
                        TipoFactura.Codigo = "211";
                        TipoFactura.Nombre = "Factura";
                        TipoFactura.NuestroVuestroFavor = "NUESTRO";
                        break;
                    // Debit notes keep NUESTRO while every credit note switches to VUESTRO, in
                    // both code sets.
                    case "NDA":
                        TipoFactura.Letra = "A";
                        TipoFactura.Nombre = "Nota de Debito";
                        TipoFactura.Codigo = "202";
                        TipoFactura.NuestroVuestroFavor = "NUESTRO";
                        break;
                    case "NDB":
                        TipoFactura.Letra = "B";
                        TipoFactura.Nombre = "Nota de Debito";
                        TipoFactura.Codigo = "207";
                        TipoFactura.NuestroVuestroFavor = "NUESTRO";
                        break;
                    case "NCA":
                        TipoFactura.Letra = "A";
                        TipoFactura.Nombre = "Nota de Credito";
                        TipoFactura.Codigo = "203";
                        TipoFactura.NuestroVuestroFavor = "VUESTRO";
                        break;
                    case "NCB":
                        TipoFactura.Letra = "B";
                        TipoFactura.Nombre = "Nota de Credito";
                        TipoFactura.Codigo = "208";
                        TipoFactura.NuestroVuestroFavor = "VUESTRO";
                        break;
                    case "NCC":
                        TipoFactura.Letra = "C";
                        TipoFactura.Nombre = "Nota de Credito";
                        TipoFactura.Codigo = "213";
                        TipoFactura.NuestroVuestroFavor = "VUESTRO";
                        break;
                    // M types use the standard codes in both sets.
                    case "M":
                        TipoFactura.Letra = "M";
                        TipoFactura.Nombre = "Factura";
                        TipoFactura.Codigo = "051";
                        break;
                    case "NCM":
                        TipoFactura.Letra = "M";
                        TipoFactura.Nombre = "Nota de Credito";
                        TipoFactura.Codigo = "053";
                        TipoFactura.NuestroVuestroFavor = "VUESTRO";
                        break;
                    case "NDM":
                        TipoFactura.Letra = "M";
                        TipoFactura.Nombre = "Nota de Debito";
                        TipoFactura.Codigo = "052";
                        break;
                }
            }else
            {

                // The standard set gives the same letters, names and labels as the MiPyme set,
                // with different codes for the A, B and C types, e.g. "01" for A instead of "201".
                switch (ID)
                {
                    case "NCC":
                        TipoFactura.Letra = "C";
                        TipoFactura.Nombre = "Nota de Credito";
                        TipoFactura.Codigo = "013";
                        TipoFactura.NuestroVuestroFavor = "VUESTRO";
                        break;
                    case "A":
                        TipoFactura.Letra = "A";
                        TipoFactura.Nombre = "Factura";
                        TipoFactura.Codigo = "01";
                        TipoFactura.NuestroVuestroFavor = "NUESTRO";
                        break;
                    case "B":
                        TipoFactura.Letra = "B";
                        TipoFactura.Nombre = "Factura";
                        TipoFactura.Codigo = "06";
                        TipoFactura.NuestroVuestroFavor = "NUESTRO";
                        break;
                    case "C":
                        TipoFactura.Letra = "C";
                        TipoFactura.Codigo = "11";
                        TipoFactura.Nombre = "Factura";
                        TipoFactura.NuestroVuestroFavor = "NUESTRO";
                        break;
                    case "NDA":
                        TipoFactura.Letra = "A";
                        TipoFactura.Nombre = "Nota de Debito";
                        TipoFactura.Codigo = "02";
                        TipoFactura.NuestroVuestroFavor = "NUESTRO";
                        break;
                    case "NDB":
                        TipoFactura.Letra = "B";
                        TipoFactura.Nombre = "Nota de Debito";
                        TipoFactura.Codigo = "07";
                        TipoFactura.NuestroVuestroFavor = "NUESTRO";
                        break;
                    case "NCA":
                        TipoFactura.Letra = "A";
                        TipoFactura.Nombre = "Nota de Credito";
                        TipoFactura.Codigo = "03";
                        TipoFactura.NuestroVuestroFavor = "VUESTRO";
                        break;
                    case "NCB":
                        TipoFactura.Letra = "B";
                        TipoFactura.Nombre = "Nota de Credito";
                        TipoFactura.Codigo = "08";
                        TipoFactura.NuestroVuestroFavor = "VUESTRO";
                        break;
                    case "M":
                        TipoFactura.Letra = "M";
                        TipoFactura.Nombre = "Factura";
                        TipoFactura.Codigo = "051";
                        break;
                    case "NCM":
                        TipoFactura.Letra = "M";
                        TipoFactura.Nombre = "Nota de Credito";
                        TipoFactura.Codigo = "053";
                        TipoFactura.NuestroVuestroFavor = "VUESTRO";
                        break;
                    case "NDM":
                        TipoFactura.Letra = "M";
                        TipoFactura.Nombre = "Nota de Debito";
                        TipoFactura.Codigo = "052";
                        break;
                }
            }
            return TipoFactura;
        }


        /// <summary>
        /// Passes every argument through to Web.clsMail, adding two false flags this wrapper does
        /// not expose; with no catch here, any exception from the mail class reaches the caller.
        /// </summary>
        public void EnviarMail(string CorreoRemitente,string ContraseñaCorreoRemitente, string NombreRemitente,  List<string> CorreoDestinatario, List<string> CorreoDestinatarioCopia, string Asunto, string Cuerpo, int Puerto, string Host, bool SSL,  List<string>RutasArchivosAdjuntos)
        {
            // A fresh clsMail is created on each call; nothing is kept between sends.
            Web.clsMail Mail = new Web.clsMail();
            Mail.EnviarMail(CorreoRemitente, ContraseñaCorreoRemitente, NombreRemitente, CorreoDestinatario, CorreoDestinatarioCopia, Asunto, Cuerpo, false, false, Puerto, Host, SSL, RutasArchivosAdjuntos);
        }
    }
}
