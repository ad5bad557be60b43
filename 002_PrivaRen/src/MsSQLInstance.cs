namespace PrivaRen
{
    /// <summary>
    /// Describes one MS SQL instance together with its connection string.
    /// </summary>
    class MsSQLInstance
    {
        /// <summary>
        /// Name of the mssql instance
        /// </summary>
        public string InstanceName { get; set; }

        /// <summary>
        /// Name of the mssql instance server
        /// </summary>
        public string InstanceServer { get; set; }

        public string ConnectionString { get; set; }

        public bool IsConnectionStringValid { get; set; }

        public override string ToString()
        {
            // Formats as "name @ server IsValid=True".
            return string.Format("{0} @ {1} IsValid={2}", InstanceName, InstanceServer, IsConnectionStringValid.ToString());
        }

    }
}
