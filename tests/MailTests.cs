/*
 * Sends a message through `Sistema.EnviarMail` to a throwaway Python SMTP debugging server on a
 * free loopback port. It then checks the printed headers and attachment name. The server's output
 * is collected on another thread, and the test waits until the server accepts connections and
 * until the whole message has been printed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace FacturaElectronica.Tests
{
    public class MailTests
    {
        [Fact]
        public void EnviarMail_EntregaElMensajeAlServidorSmtp()
        {
            // Port 0 makes the system choose a free port. The listener is stopped right away so
            // the server can bind that port.
            TcpListener Libre = new TcpListener(IPAddress.Loopback, 0);
            Libre.Start();
            int Puerto = ((IPEndPoint)Libre.LocalEndpoint).Port;
            Libre.Stop();
            // Python's smtpd prints every message it receives.
            ProcessStartInfo Inicio = new ProcessStartInfo("python3", "-u -m smtpd -n -c DebuggingServer 127.0.0.1:" + Puerto) { RedirectStandardOutput = true };
            StringBuilder Salida = new StringBuilder();
            using (Process Servidor = Process.Start(Inicio))
            {
                // Output lines arrive on a reader thread, so every access to `Salida`, here and in
                // the waits below, holds its lock.
                Servidor.OutputDataReceived += (Emisor, Linea) => { lock (Salida) { Salida.AppendLine(Linea.Data); } };
                Servidor.BeginOutputReadLine();
                try
                {
                    // The server is not listening as soon as `Process.Start` returns. Sending
                    // before a test connection succeeds would fail to connect.
                    Esperar(() => { try { using (new TcpClient("127.0.0.1", Puerto)) { return true; } } catch (SocketException) { return false; } });
                    Sistema.getInstancia.EnviarMail("facturas@estudio.example", "clave", "Estudio Contable", new List<string> { "a@cliente.example", "b@cliente.example" }, new List<string> { "copia@estudio.example" }, "Factura 0003-00001045", "Adjuntamos la factura.", Puerto, "127.0.0.1", false, new List<string> { Path.Combine(AppContext.BaseDirectory, "datos", "impresion_factura.xml") });
                    // The server prints the message after accepting it, and "END MESSAGE" marks
                    // the end of that print. Without this wait the asserts could see a partial
                    // message.
                    Esperar(() => { lock (Salida) { return Salida.ToString().Contains("END MESSAGE"); } });
                }
                finally
                {
                    // Runs even when sending fails, so no server outlives the test. `WaitForExit`
                    // also waits for the redirected output to be drained before `Salida` is read.
                    Servidor.Kill();
                    Servidor.WaitForExit();
                }
            }

            string Mensaje = Salida.ToString();
            // The display name is quoted in the From header.
            Assert.Contains("From: \"Estudio Contable\" <facturas@estudio.example>", Mensaje);
            Assert.Contains("To: a@cliente.example, b@cliente.example", Mensaje);
            Assert.Contains("Cc: copia@estudio.example", Mensaje);
            Assert.Contains("Subject: Factura 0003-00001045", Mensaje);
            // The attachment is named after the file part of its path.
            Assert.Contains("name=impresion_factura.xml", Mensaje);
        }

        /// <summary>
        /// Polls every 100 ms and fails the test after 10 seconds without success.
        /// </summary>
        private static void Esperar(Func<bool> Condicion)
        {
            Stopwatch Reloj = Stopwatch.StartNew();
            while (!Condicion())
            {
                Assert.True(Reloj.Elapsed < TimeSpan.FromSeconds(10), "el servidor SMTP no respondió a tiempo");
                Thread.Sleep(100);
            }
        }
    }
}
