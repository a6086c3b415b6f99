namespace BaseDatos
{
    /// <summary>
    /// Access database of the management system, as Sistema.ObtenerConexion builds it: it keeps
    /// the connection string and the year of the Office licence.
    /// </summary>
    public class clsAccess
    {
        private readonly string ConnectionString;

        private readonly int AñoOffice;

        public clsAccess(string ConnectionString, int AñoOffice)
        {
            this.ConnectionString = ConnectionString;
            this.AñoOffice = AñoOffice;
        }
    }
}
