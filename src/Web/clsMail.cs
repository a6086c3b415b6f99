using System.Collections.Generic;
using System.Net;
using System.Net.Mail;

namespace Web
{
    /// <summary>
    /// Envío de correo por SMTP con System.Net.Mail.
    /// </summary>
    public class clsMail
    {
        /// <summary>
        /// Sends one message from the sender, with its name, to every recipient with a copy to
        /// every copy address and each path attached, through Host and Puerto, signing in with the
        /// sender's address and password.
        /// </summary>
        public void EnviarMail(string CorreoRemitente, string ContraseñaCorreoRemitente, string NombreRemitente, List<string> CorreoDestinatario, List<string> CorreoDestinatarioCopia, string Asunto, string Cuerpo, bool CuerpoHtml, bool PrioridadAlta, int Puerto, string Host, bool SSL, List<string> RutasArchivosAdjuntos)
        {
            using (MailMessage Mensaje = new MailMessage())
            using (SmtpClient Cliente = new SmtpClient(Host, Puerto))
            {
                Mensaje.From = new MailAddress(CorreoRemitente, NombreRemitente);
                foreach (string Correo in CorreoDestinatario)
                {
                    Mensaje.To.Add(Correo);
                }
                foreach (string Correo in CorreoDestinatarioCopia)
                {
                    Mensaje.CC.Add(Correo);
                }
                Mensaje.Subject = Asunto;
                Mensaje.Body = Cuerpo;
                Mensaje.IsBodyHtml = CuerpoHtml;
                Mensaje.Priority = PrioridadAlta ? MailPriority.High : MailPriority.Normal;
                foreach (string Ruta in RutasArchivosAdjuntos)
                {
                    Mensaje.Attachments.Add(new Attachment(Ruta));
                }
                Cliente.EnableSsl = SSL;
                Cliente.Credentials = new NetworkCredential(CorreoRemitente, ContraseñaCorreoRemitente);
                Cliente.Send(Mensaje);
            }
        }
    }
}
