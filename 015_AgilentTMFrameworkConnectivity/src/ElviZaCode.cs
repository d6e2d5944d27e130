/*
 * Service entry point: ServiceBase.Run hosts one ElviZa instance and blocks until it stops.
 */
using System.ServiceProcess;

namespace Agilent.TMFramework.Connectivity
{
	static class ElviZaCode
	{
		private static void Main()
		{
			ServiceBase[] ServicesToRun;

			ServicesToRun = new ServiceBase[] { new ElviZa() };

            ServiceBase.Run(ServicesToRun);
		}

	}
}
