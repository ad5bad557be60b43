using System.ServiceProcess;

namespace PrivaRen
{
    static class Program
    {
        /// <summary>
        /// Główny punkt wejścia dla aplikacji.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun = new ServiceBase[] { new PrivaRenService() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
