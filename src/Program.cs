using System.ServiceProcess;

namespace CallCenterSchedular
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Creates the logger early, before the service starts.
            Logger serviceLogInstance = Logger.GetInstance;
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new Service1()
            };
            // Blocks until the service stops; this works only under the service control manager,
            // not run as a console program.
            ServiceBase.Run(ServicesToRun);
        }

    }
}
