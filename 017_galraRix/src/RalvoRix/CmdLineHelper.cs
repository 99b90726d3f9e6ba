/*
 * Removes a command-line switch from an argument list and reports whether it was present,
 * returning the remaining arguments in their original order.
 */
using System;
using System.Collections.Generic;

namespace RalvoRix
{
    public static class CmdLineHelper
    {
        /// <summary>
        /// An argument matches when its trimmed text starts with "-" or "/" plus the switch,
        /// ignoring case, so "-autostartX" matches too. Every match is removed, and extractedArg
        /// keeps the last one untrimmed. An empty input yields an empty array and false.
        /// </summary>
        public static bool ExtractArg(ICollection<string> args, string argToExtract, out ICollection<string> argsAfterExtraction, out string extractedArg)
        {
            extractedArg = string.Empty;
            if (args.Count == 0)
            {
                argsAfterExtraction = new string[0];
                return false;
            }
            ICollection<string> argsAfterExtr = new List<string>();
            argToExtract = argToExtract.Trim();
            bool wasFound = false;
            foreach (var arg in args)
            {
                var trimmedArg = arg.Trim();
                if (trimmedArg.StartsWith("-" + argToExtract, StringComparison.InvariantCultureIgnoreCase) ||
                    trimmedArg.StartsWith("/" + argToExtract, StringComparison.InvariantCultureIgnoreCase))
                {
                    extractedArg = arg;
                    wasFound = true;
                }
                else
                {
                    argsAfterExtr.Add(arg);
                }
            }
            argsAfterExtraction = argsAfterExtr;
            return wasFound;
        }

        /// <summary>
        /// Same matching, with the matched text discarded.
        /// </summary>
        public static bool ExtractArg(ICollection<string> args, string argToExtract, out ICollection<string> argsAfterExtraction)
        {
            string existing;
            return ExtractArg(args, argToExtract, out argsAfterExtraction, out existing);
        }


    }
}
