/*
 * Entry point that hands one DrawViewService instance to the service control manager.
 * ServiceBase.Run blocks until the service stops.
 */
using System.ServiceProcess;

namespace DrawViewService
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[]
            {
                new DrawViewService()
            };

            ServiceBase.Run(ServicesToRun);
            return;
        }
    }
}
