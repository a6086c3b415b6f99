using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// Log of the library: each line goes, with its date and time, at the end of log.txt in the
    /// current folder.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Nombre del archivo de log
        /// </summary>
        private const string Archivo = "log.txt";

        /// <summary>
        /// Agrega una línea al log
        /// </summary>
        public static void Add(string Mensaje)
        {
            File.AppendAllText(Archivo, String.Format("{0:dd/MM/yyyy HH:mm:ss} {1}{2}", DateTime.Now, Mensaje, Environment.NewLine));
        }
    }
}
