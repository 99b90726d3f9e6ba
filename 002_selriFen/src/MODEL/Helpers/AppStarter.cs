/*
 * Starts helper programs found next to the application and builds a link to its PDF manual.
 * ShowVirtualDrive blocks until its launcher exits. ShowSQLRecovery hands the start to a
 * background worker and returns at once, after quoting each value with QuoteArgument.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using selriFen.Helpers;
using System.ComponentModel;

namespace selriFen.MODEL.Helpers
{
   internal static class AppStarter
   {
      public static void ShowVirtualDrive()
      {
         var proc = new Process();
         proc.StartInfo.UseShellExecute = true;
         proc.StartInfo.ErrorDialog = true;
         proc.StartInfo.FileName = Path.Combine(AssemblyHelper.GetInstallationPath(), "VirtualDriveLauncher.exe");
         proc.Start();
         proc.WaitForExit();
      }

      public static void ShowSQLRecovery(string sid,
         string server, string database, string login)
      {
         ShowSQLRecovery(string.Format(
            "- -ssid={0} -ssrv={1} -sdb={2} -ib24user={3}",
            QuoteArgument(sid), QuoteArgument(server), QuoteArgument(database), QuoteArgument(login)));
      }
      public static void ShowSQLRecovery()
      {
         ShowSQLRecovery(string.Empty);
      }
      /// <summary>
      /// Runs the start on a BackgroundWorker and never waits for the process to finish; an empty
      /// string starts the program with no arguments.
      /// </summary>
      private static void ShowSQLRecovery(string parameters)
      {
         var bw = new BackgroundWorker();
         bw.DoWork += delegate(object sender, DoWorkEventArgs args)
         {
            var proc = new Process();
            proc.StartInfo.UseShellExecute = true;
            proc.StartInfo.ErrorDialog = true;
            proc.StartInfo.FileName =
               Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                  "restoreMsSqlApp.exe");
            proc.StartInfo.Arguments = parameters;
            proc.Start();

         };
         bw.RunWorkerAsync();
      }

      /// <summary>
      /// Doubles any backslashes that sit directly before a quote and escapes the quote, then
      /// doubles any trailing backslashes because the closing quote follows them. For example, a"b
      /// becomes "a\"b", C:\x\ becomes "C:\x\\", and null or empty becomes "".
      /// </summary>
      private static string QuoteArgument(string value)
      {
         if (string.IsNullOrEmpty(value))
         {
            return "\"\"";
         }
         var escaped = Regex.Replace(value, @"(\\*)""", "$1$1\\\"");
         escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
         return "\"" + escaped + "\"";
      }

      public static string InstructionUrl
      {
         get
         {
            return new Uri(Path.Combine(Path.GetDirectoryName(
               Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)),
               "instrukcja.pdf")).ToString();
         }
      }
   }
}
