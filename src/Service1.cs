using System.ServiceProcess;

namespace CallCenterSchedular
{
    /// <summary>
    /// The service that Program.Main hands to the service control manager; starting it starts the
    /// job scheduler.
    /// </summary>
    public class Service1 : ServiceBase
    {
        public Service1()
        {
            ServiceName = "Service1";
        }

        protected override void OnStart(string[] args)
        {
            JobScheduler.Start();
        }
    }
}
