/*
 * Tests how `Sistema` reads the exported XML files from the current folder. Each test runs in its
 * own `Carpeta`, either with the example files copied in or empty with rows written by
 * `Carpeta.Escribir`, and checks the objects built. The cases cover: document types and IVA
 * conditions; IVA added to charges by client condition and letter; numbers written with a dot, in
 * scientific form or with extra decimals; missing files; and a header with no row. `Sistema.Linea`
 * names the step the reader last reached.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace FacturaElectronica.Tests
{
    public class SistemaTests
    {
        [Fact]
        public void ObtenerFactura_LeeLosSieteArchivos()
        {
            // `true` copies the example's exported files into the folder.
            using (new Carpeta(true))
            {
                Factura Factura = Sistema.getInstancia.ObtenerFactura();

                // impresion_factura.xml
                Assert.Equal("1045", Factura.Interno);
                Assert.Equal("Ferretería del Sur S.A.", Factura.NombreCliente);
                Assert.Equal("30/11/2026", Factura.FechaFactura);
                Assert.Equal("10/12/2026", Factura.VencimientoCAE);
                Assert.Equal("01", Factura.TipoFactura.Codigo);
                Assert.True(Factura.TieneGravamenes);
                Assert.True(Factura.SumarNoGravados);
                Assert.False(Factura.miPyme);
                Assert.Equal("2850590940090418135201", Factura.cbu);
                Assert.Equal(1050m, Factura.SubTotal);
                Assert.Equal(150m, Factura.Exento);
                Assert.Equal(1455.50m, Factura.Total);
                Assert.Equal(1155.50m, Factura.SaldoFavor);
                // The reader logs "Pre" and "Pos" values in es-AR form, the latter matching
                // `Total` with a comma.
                string Log = File.ReadAllText("log.txt");
                Assert.Contains("Pre: 0", Log);
                Assert.Contains("Pos: 1455,50", Log);
                // datfac.xml
                Assert.Equal(new[] { "1 Honorarios profesionales 800.00", "2 Gastos administrativos 50.00" }, Factura.DatosFactura.Select(Dato => Dato.Numero + " " + Dato.Nombre + " " + Dato.Valor));
                // gstfac.xml: a taxed charge of 200 gets 21% for letter A, an exempt one of 150 none
                Gasto Flete = Assert.Single(Factura.GastosGravados);
                // Compared as one tuple, so any mismatch shows all three fields.
                Assert.Equal((7, 1, 200m), (Flete.id, Flete.Nro, Flete.ValorConcepto));
                // The charge with IVA is a separate row in its own list. The taxed row keeps its
                // 200.
                Assert.Equal(242m, Assert.Single(Factura.GastosGravadosConIVA).ValorConcepto);
                Assert.Equal(242m, Factura.TotalGravadoConIVA);
                Assert.Equal("Seguro de carga", Assert.Single(Factura.GastosExentos).Concepto);
                Assert.Equal(150m, Factura.TotalExento);
                Assert.Empty(Factura.GastosNoGravados);
                // grvfac.xml
                Assert.Equal(new[] { 30m, 15.50m }, Factura.Gravamenes.Select(Gravamen => Gravamen.Valor));
                // adlint.xml
                Assert.Equal(new[] { "200,00", "100,5" }, Factura.Recibos.Select(Adelanto => Adelanto.Valor));
                // Unlike `Valor`, which stays text, the advance's date is parsed into a
                // `DateTime`.
                Assert.Equal(new DateTime(2026, 11, 18), Factura.Recibos[1].Fecha);
                Assert.Equal(100m, Factura.Recibos[1].Valor_Saldo);
                // recibo_cabecera.xml and recibo_detalle.xml; the client file is left for ObtenerRecibo
                Assert.Equal("5521", Factura.Recibo.Interno);
                Assert.Equal(new[] { 655.50m, 500m }, Factura.Recibo.Detalle.Select(Cheque => Cheque.CHKVLR));
                Assert.Null(Factura.Recibo.NombreCliente);
                // The last step was the cheque detail, so the receipt client file was never read
                // by `ObtenerFactura`.
                Assert.Equal("ObtenerFactura-ReciboDetalle", Sistema.getInstancia.Linea);
            }
        }

        [Fact]
        public void ObtenerRecibo_LeeCabeceraChequesYCliente()
        {
            // Here the receipt is read on its own, including the client file.
            using (new Carpeta(true))
            {
                Recibo Recibo = Sistema.getInstancia.ObtenerRecibo();

                Assert.Equal("Cobranza de la factura 0003-00001045", Recibo.INTDescripcion);
                Assert.Equal(1155.50m, Recibo.INTMHABER);
                Assert.Equal("A 0003-00001045 30/11/2026", Recibo.TipoFactura + " " + Recibo.NroFactura + " " + Recibo.FechaFactura);
                Assert.Equal("02/12/2026", Recibo.INTFUPD);
                Assert.Equal("S", Recibo.IMPUTAR);
                // `CHKVLR` is a decimal joined under es-AR, so it shows a comma. The trailing
                // zeros in "500,00" show the scale read from the file is kept.
                Assert.Equal(new[] { "00012345 Banco de la Nación Argentina 655,50", "00067890 Banco de Córdoba 500,00" }, Recibo.Detalle.Select(Cheque => Cheque.CHKNRO + " " + Cheque.CHKBAN + " " + Cheque.CHKVLR));
                Assert.Equal("Ferretería del Sur S.A.", Recibo.NombreCliente);
                Assert.Equal("Av. Belgrano 1234", Recibo.DireccionCliente);
                Assert.Equal("Córdoba", Recibo.LocalidadCliente);
                Assert.Equal("Responsable inscripto", Recibo.CondicionIVACliente);
            }
        }

        [Theory]
        [InlineData("S", "NCA", "A", "Nota de Credito", "203", "VUESTRO")]
        [InlineData("N", "B", "B", "Factura", "06", "NUESTRO")]
        [InlineData("S", "Z", "Z", "Factura", null, "NUESTRO")]
        [InlineData("S", "NCC", "C", "Nota de Credito", "213", "VUESTRO")]
        [InlineData("N", "NCM", "M", "Nota de Credito", "053", "VUESTRO")]
        [InlineData("S", "NDM", "M", "Nota de Debito", "052", "NUESTRO")]
        public void ObtenerTipoFactura_DaLetraNombreCodigoYFavor(string MiPyme, string ID, string Letra, string Nombre, string Codigo, string Favor)
        {
            // Example: "NCA" gives letter A, name "Nota de Credito", code "203" and "VUESTRO". An
            // unknown "Z" keeps Z as its letter, gets "Factura" and "NUESTRO", and gets no code.
            TipoFactura Tipo = Sistema.getInstancia.ObtenerTipoFactura(MiPyme, ID);

            Assert.Equal((ID, Letra, Nombre, Codigo, Favor), (Tipo.ID, Tipo.Letra, Tipo.Nombre, Tipo.Codigo, Tipo.NuestroVuestroFavor));
        }

        [Theory]
        [InlineData(" exento ", "A", 121, 200)]
        [InlineData("Responsable Inscripto", "B", 100, 200)]
        public void LeerGastos_SumaElIvaSegunCondicionYLetra(string Condicion, string Letra, int Exento, int GravadoConIVA)
        {
            using (Carpeta Carpeta = new Carpeta(false))
            {
                Carpeta.Escribir("impresion_factura.xml", "CONDICIONIVA=\"" + Condicion + "\" DOCUMENTO_TIPO_FACTURA=\"" + Letra + "\" SUMA_GRAVAMENES=\"N\"");
                // GSTIVA "E", "S" and "N" send a row to the exempt, taxed and untaxed lists. The
                // fourth row, with no GSTIVA, lands in none of them, as the `Assert.Single` checks
                // show.
                Carpeta.Escribir("gstfac.xml", "GSTDESC=\"Seguro\" GSTVALOR=\"100\" GSTIVA=\"E\"", "GSTDESC=\"Flete\" GSTVALOR=\"200.00\" GSTIVA=\"S\"", "GSTDESC=\"Sellado\" GSTVALOR=\"35.9999\" GSTIVA=\"N\" GSTNRO=\"1,234\"", "GSTDESC=\"Otro\" GSTVALOR=\"5\"");

                Factura Factura = Sistema.getInstancia.ObtenerFactura();

                // The exempt row itself keeps 100, and only `TotalExento` reflects the IVA.
                Assert.Equal(100m, Assert.Single(Factura.GastosExentos).ValorConcepto);
                Assert.Equal((decimal)Exento, Factura.TotalExento);
                Assert.Equal(200m, Assert.Single(Factura.GastosGravados).ValorConcepto);
                Assert.Equal((decimal)GravadoConIVA, Assert.Single(Factura.GastosGravadosConIVA).ValorConcepto);
                Assert.Equal((decimal)GravadoConIVA, Factura.TotalGravadoConIVA);
                Gasto Sellado = Assert.Single(Factura.GastosNoGravados);
                // "35.9999" is read as 35.999, with the fourth decimal dropped rather than
                // rounded. The charge number "1,234" is read as 1234.
                Assert.Equal((35.999m, 1234), (Sellado.ValorConcepto, Sellado.Nro));
            }
        }

        [Fact]
        public void LeerGravamenes_LeeLaNotacionCientifica()
        {
            using (Carpeta Carpeta = new Carpeta(false))
            {
                Carpeta.Escribir("grvfac.xml", "GRVVALOR=\"1.5E-05\"");

                // "1.5E-05" is read as 0.000015.
                Assert.Equal(0.000015m, Assert.Single(Sistema.getInstancia.ObtenerFactura().Gravamenes).Valor);
            }
        }

        [Fact]
        public void LeerAdelantos_RecortaLosDecimalesDelValor()
        {
            using (Carpeta Carpeta = new Carpeta(false))
            {
                Carpeta.Escribir("adlint.xml", "ADLVALOR=\"120.5\"", "ADLVALOR=\"120.50\"", "ADLVALOR=\"120.1234\"", "ADLVALOR=\"120\"");

                // The values are turned into es-AR text with at most three decimals. Extra digits
                // are dropped ("120.1234" becomes "120,123"), and trailing zeros are kept as
                // written ("120.50" becomes "120,50").
                Assert.Equal(new[] { "120,5", "120,50", "120,123", "120" }, Sistema.getInstancia.ObtenerFactura().Recibos.Select(Adelanto => Adelanto.Valor));
            }
        }

        /// <summary>
        /// Lower-case "s" maps like "S", and an unknown letter leaves the condition null.
        /// </summary>
        [Theory]
        [InlineData("s", "Responsable inscripto")]
        [InlineData("N", "Responsable no inscripto")]
        [InlineData("M", "Monotributista")]
        [InlineData("E", "Exento")]
        [InlineData("F", "Consumidor Final")]
        [InlineData("X", "Exento con IVA")]
        [InlineData("Z", null)]
        public void LeerReciboCliente_TraduceLaCondicionDeIva(string Letra, string Condicion)
        {
            using (Carpeta Carpeta = new Carpeta(false))
            {
                // Only the client file exists, and `ObtenerRecibo` still returns a receipt with
                // just the condition read.
                Carpeta.Escribir("recibo_cliente.xml", "condivafact=\"" + Letra + "\"");

                Assert.Equal(Condicion, Sistema.getInstancia.ObtenerRecibo().CondicionIVACliente);
            }
        }

        [Fact]
        public void ObtenerFactura_SinArchivoDejaSuParteVacia()
        {
            using (Carpeta Carpeta = new Carpeta(false))
            {
                // A header with only a total and no other file.
                Carpeta.Escribir("impresion_factura.xml", "FACTURA_TOTAL=\"10.5\"");

                Factura Factura = Sistema.getInstancia.ObtenerFactura();

                // With no advance file, `SaldoFavor` equals the total, 10.5.
                Assert.Equal(10.5m, Factura.SaldoFavor);
                Assert.False(Factura.TieneGravamenes);
                // Without a document type attribute no `TipoFactura` is built.
                Assert.Null(Factura.TipoFactura);
                Assert.Empty(Factura.DatosFactura);
                Assert.Empty(Factura.GastosGravados);
                Assert.Empty(Factura.Gravamenes);
                Assert.Empty(Factura.Recibos);
                // The receipt object is still created, with null fields and an empty cheque list.
                Assert.Null(Factura.Recibo.Interno);
                Assert.Empty(Factura.Recibo.Detalle);
            }
        }

        [Fact]
        public void ObtenerFactura_CabeceraSinFilaFalla()
        {
            using (Carpeta Carpeta = new Carpeta(false))
            {
                // A file with no row at all.
                Carpeta.Escribir("impresion_factura.xml");

                Assert.Throws<NullReferenceException>(() => Sistema.getInstancia.ObtenerFactura());
                // `Linea` stays at the header step, where the reading stopped.
                Assert.Equal("ExisteImpresion", Sistema.getInstancia.Linea);
            }
        }
    }
}
