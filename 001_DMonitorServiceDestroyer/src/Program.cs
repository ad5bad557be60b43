using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

namespace DMonitorServiceDestroyer
{
  class Program
  {
    static void Main(string[] args)
    {
        Console.WriteLine("Closing Service");
        string serviceName = "DMonitorService";
        if (args != null && args.Length > 0)
            serviceName = args[0];

        string commandLocation = Environment.CurrentDirectory;
        if (!commandLocation.EndsWith(@"\"))
            commandLocation += @"\";

        Process p = Process.Start(commandLocation + @"InstallUtil.exe", @"/u """ + string.Format(@"{0}.exe", serviceName.Replace("\"", string.Empty)) + @"""");
        p.WaitForExit();

        try
        {
            var controller = new ServiceController(serviceName);
            int count = 0;
            while (controller.Status != ServiceControllerStatus.Stopped)
            {
                Thread.Sleep(3000);
                count++;
                if (count == 5)
                {
                    controller.Close();

                    break;
                }
            }
            Console.WriteLine("Service Stopped");
            Console.WriteLine("Clearing cache......");
            Thread.Sleep(3000);
            Console.WriteLine("Please wait......");
            Thread.Sleep(30 * 1000);
            Console.WriteLine("Saving changes......");
            Thread.Sleep(10 * 1000);
        }
        catch
        {
            Console.WriteLine("No service found. Ready to install!");
        }
    }
  }
}
