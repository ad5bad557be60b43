/*
 * Holds one SQL Server instance's name, server, connection string and validity flag, and formats
 * them as "name @ server IsValid=flag".
 */
namespace Model.DostawcyDanych
{
    class MsSQLInstance
    {
        public override string ToString()
        {
            return string.Format("{0} @ {1} IsValid={2}",InstanceName, InstanceServer, IsConnectionStringValid.ToString());
        }
        public string ConnectionString { get; set; }
        public string InstanceName { get; set; }
        public string InstanceServer { get; set; }
        public bool IsConnectionStringValid { get; set; }
    }
}
