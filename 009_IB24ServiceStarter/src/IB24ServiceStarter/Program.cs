/*
 * Asks the controller to start the service, exiting 0 on success; any exception is printed and the
 * process exits with -1.
 */
using System;

namespace IB24ServiceStarter
{
	static class Program
	{
		static void Main()
		{
			try
			{
				var serviceController = new galraRixSereviceController();
				serviceController.StartService();
				Environment.ExitCode = 0;
			}
			catch (Exception exception)
			{
				Console.WriteLine(exception);
				Environment.Exit(-1);
			}
		}
	}
}
