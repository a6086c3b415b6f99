/*
 * Reads an exported invoice and receipt through the `Sistema` singleton and prints them as one
 * text. With a host, port, sender and recipient also given, it mails that text with every XML file
 * of the folder attached. The regional settings and the current folder are set first. The tests
 * show the readers take their files from the current folder, and `Log` writes log.txt there.
 * Numbers and dates in the text then come out in es-AR form, so 1455.50m prints as "1455,50".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using FacturaElectronica;

namespace Ejemplo
{
    /// <summary>
    /// Hace la parte del programa de facturación: lee la factura y el recibo exportados en la
    /// carpeta dada, los muestra y, si se indica un servidor SMTP, los envía por correo.
    /// Uso: Ejemplo CARPETA [HOST PUERTO REMITENTE DESTINATARIO]
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// `args[0]` is required, and with no arguments this throws before anything is read.
        /// `args[1]` to `args[4]` are host, port, sender and recipient.
        /// </summary>
        public static void Main(string[] args)
        {
            // The exporting system and its hosts run under Argentine regional settings.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("es-AR");
            // Set for the running thread as well, so the `String.Format` calls below and the
            // readers' parsing use es-AR here too.
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
            // Changing folders before any read makes the relative names of the exported files,
            // log.txt and the "." search further down all resolve inside the given folder.
            Directory.SetCurrentDirectory(args[0]);

            // Per the tests, `ObtenerFactura` also fills `Factura.Recibo` from the receipt header
            // and cheques but leaves its client fields null.
            Factura Factura = Sistema.getInstancia.ObtenerFactura();
            // Read separately so the receipt's client fields, which this method prints, are
            // filled.
            Recibo Recibo = Sistema.getInstancia.ObtenerRecibo();
            StringBuilder Texto = new StringBuilder();
            // `Factura.TipoFactura` is null when the header row has no document type, and this
            // line then throws `NullReferenceException`.
            Texto.AppendLine(String.Format("{0} {1} {2} (código {3}, a {4} favor) del {5}", Factura.TipoFactura.Nombre, Factura.TipoFactura.Letra, Factura.NroFactura, Factura.TipoFactura.Codigo, Factura.TipoFactura.NuestroVuestroFavor, Factura.FechaFactura));
            Texto.AppendLine(String.Format("Cliente: {0}, CUIT {1}, {2}, {3}, {4}", Factura.NombreCliente, Factura.CUITCliente, Factura.Domicilio, Factura.Localidad, Factura.CondicionIVA));
            Texto.AppendLine(String.Format("CAE {0}, vence {1}", Factura.CAE, Factura.VencimientoCAE));
            foreach (DatoFactura Dato in Factura.DatosFactura)
            {
                Texto.AppendLine(String.Format("  Concepto {0} {1}: {2}", Dato.Numero, Dato.Nombre, Dato.Valor));
            }
            // The decimals are formatted under es-AR, with a comma before the decimals.
            Texto.AppendLine(String.Format("Gravado {0}, no gravado {1}, subtotal {2}, exento {3}, IVA {4}, gravámenes {5}, total {6}, anticipos {7}, saldo {8}", Factura.TotalGravado, Factura.TotalNoGravado, Factura.SubTotal, Factura.Exento, Factura.TotalIVA, Factura.TotalGravamenes, Factura.Total, Factura.Anticipo, Factura.SaldoFavor));
            // Each list starts empty in `Factura`, so a missing charge file adds no lines.
            Mostrar(Texto, "Gasto gravado", Factura.GastosGravados);
            Mostrar(Texto, "Gasto gravado con IVA", Factura.GastosGravadosConIVA);
            Mostrar(Texto, "Gasto exento", Factura.GastosExentos);
            Mostrar(Texto, "Gasto no gravado", Factura.GastosNoGravados);
            Texto.AppendLine(String.Format("Gastos gravados con IVA {0}, gastos exentos {1}", Factura.TotalGravadoConIVA, Factura.TotalExento));
            foreach (Gravamen Gravamen in Factura.Gravamenes)
            {
                Texto.AppendLine(String.Format("  Gravamen {0}: {1}", Gravamen.Descripcion, Gravamen.Valor));
            }
            foreach (ReciboAdelanto Adelanto in Factura.Recibos)
            {
                // The date gets an explicit day/month/year pattern. `Valor` is already text, such
                // as "200,00", and is printed as read.
                Texto.AppendLine(String.Format("  Anticipo {0} del {1:dd/MM/yyyy} {2}: {3} (saldo {4})", Adelanto.Numero, Adelanto.Fecha, Adelanto.Descripcion, Adelanto.Valor, Adelanto.Valor_Saldo));
            }
            Texto.AppendLine(String.Format("Recibo {0} del {1}: {2}, haber {3}, debe {4}, factura {5} {6}", Recibo.Interno, Recibo.INTFUPD, Recibo.INTDescripcion, Recibo.INTMHABER, Recibo.INTDEBE, Recibo.TipoFactura, Recibo.NroFactura));
            foreach (ItemRecibo Cheque in Recibo.Detalle)
            {
                Texto.AppendLine(String.Format("  Cheque {0} {1}: {2}", Cheque.CHKNRO, Cheque.CHKBAN, Cheque.CHKVLR));
            }
            Texto.AppendLine(String.Format("Cliente del recibo: {0}, {1}, {2}, {3}", Recibo.NombreCliente, Recibo.DireccionCliente, Recibo.LocalidadCliente, Recibo.CondicionIVACliente));
            Console.Write(Texto);

            // Fewer than five arguments only prints. A fifth argument is needed because `args[4]`
            // is the one recipient.
            if (args.Length >= 5)
            {
                // Searching "." yields relative paths such as ".\impresion_factura.xml", which
                // resolve against the folder set above.
                List<string> Adjuntos = new List<string>(Directory.GetFiles(".", "*.xml"));
                // No password, no copy address and SSL off. The body is the same text printed
                // above. `Convert.ToInt32` throws `FormatException` when the port is not a number.
                Sistema.getInstancia.EnviarMail(args[3], "", "FacturaElectronica", new List<string> { args[4] }, new List<string>(), "Factura " + Factura.NroFactura, Texto.ToString(), Convert.ToInt32(args[2]), args[1], false, Adjuntos);
                Console.WriteLine(String.Format("Enviado a {0} por {1}:{2} con {3} adjuntos", args[4], args[1], args[2], Adjuntos.Count));
            }
        }

        /// <summary>
        /// Adds one line per charge, prefixed with the list's title so the four lists stay apart in
        /// one text. An empty list adds nothing.
        /// </summary>
        private static void Mostrar(StringBuilder Texto, string Titulo, List<Gasto> Gastos)
        {
            foreach (Gasto Gasto in Gastos)
            {
                Texto.AppendLine(String.Format("  {0} {1} {2}: {3}", Titulo, Gasto.Nro, Gasto.Concepto, Gasto.ValorConcepto));
            }
        }
    }
}
