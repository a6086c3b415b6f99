using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

// Every test makes its own folder the process's current one, so none may run beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FacturaElectronica.Tests
{
    /// <summary>
    /// Temporary folder made current for one test, under es-AR, the regional settings of the
    /// exporting system; it starts empty or with the example's exported files.
    /// </summary>
    public sealed class Carpeta : IDisposable
    {
        private readonly string Anterior = Directory.GetCurrentDirectory();

        public string Ruta { get; }

        public Carpeta(bool ConDatos)
        {
            CultureInfo.CurrentCulture = new CultureInfo("es-AR");
            Ruta = Directory.CreateTempSubdirectory("factura").FullName;
            if (ConDatos)
            {
                foreach (string Archivo in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "datos")))
                {
                    File.Copy(Archivo, Path.Combine(Ruta, Path.GetFileName(Archivo)));
                }
            }
            Directory.SetCurrentDirectory(Ruta);
        }

        /// <summary>
        /// Writes an exported file with one row for each string of attributes.
        /// </summary>
        public void Escribir(string Archivo, params string[] Filas)
        {
            File.WriteAllText(Path.Combine(Ruta, Archivo), "<xml><data>" + string.Concat(Filas.Select(Fila => "<row " + Fila + "/>")) + "</data></xml>");
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(Anterior);
            Directory.Delete(Ruta, true);
        }
    }
}
