using System;

namespace ZenroVelConfigurator
{
    /// <summary>
    /// Imports the old database (Main.DatabaseConnectionString) into the running PrivaRen engine.
    /// Arguments: [ftpUrl [ftpUser [ftpPassword]]] where the old node files are kept.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            BRITELINContectImporter importer = new BRITELINContectImporter(
                args.Length > 0 ? args[0] : string.Empty,
                args.Length > 1 ? args[1] : string.Empty,
                args.Length > 2 ? args[2] : string.Empty);

            int done = 0;
            int count = importer.GetOperationsCount();
            importer.RequestUpdateStatus += (s, e) => Console.WriteLine(e.Messange);
            importer.RequestUpdateProgressValue += (s, e) => Console.WriteLine("Progress: {0}/{1}", ++done, count);

            bool ok = importer.ImportDatabase();
            Console.WriteLine(ok ? "Import finished" : "Import failed");
            return ok ? 0 : 1;
        }
    }
}
