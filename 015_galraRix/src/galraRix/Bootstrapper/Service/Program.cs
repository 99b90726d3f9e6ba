using System;
using System.Collections.Generic;
using System.ServiceProcess;
using RalvoRix;

namespace galraRix.Bootstrapper.Service
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] args)
		{
			// Runs without the service control manager so keys can drive it: Q or Escape stops, U
			// forces a download, C checks, R asks for a restart. Mono never reports UserInteractive,
			// so there the switch -console asks for this mode.
			ICollection<string> otherArgs;
			if (Environment.UserInteractive || CmdLineHelper.ExtractArg(args, "console", out otherArgs))
			{
				var conductor = new Conductor();
				conductor.Compose();
				conductor.Play();

				var stop = false;
				// Subscribed after Play; Stopped is raised when a major upgrade restart shuts the
				// application.
				conductor.Stopped += delegate
					{
						stop = true;
					};

				while (!stop)
				{
					// Blocks on a key, so a stop is noticed only after the next key press.
					var info = Console.ReadKey(true);
					if (info.Key == ConsoleKey.Q || info.Key == ConsoleKey.Escape)
					{
						conductor.Stop();
						return;
					}
					if (info.Key == ConsoleKey.U)
					{
						conductor.CheckUpdateAndDownload(true);
					}
					if (info.Key == ConsoleKey.C)
					{
						conductor.CheckForNewVersion();
					}
					if (info.Key == ConsoleKey.R)
					{
						conductor.Service.RequestRestart();
					}
				}
			}
			else
			{
				ServiceBase[] servicesToRun = new ServiceBase[]
				                              	{
				                              		new galraRixService()
				                              	};
				ServiceBase.Run(servicesToRun);
			}
		}
	}
}
