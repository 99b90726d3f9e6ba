/*
 * Removes every argument that starts with a dash or a slash followed by a given name, and reports
 * whether any was found. Both the argument and the name are trimmed before the case-insensitive
 * comparison. The overload without the extracted value discards it.
 */
namespace RalvoRix
{
    using System;
    using System.Collections.Generic;

    public static class CmdLineHelper
    {
        public static bool ExtractArg(ICollection<string> args, string argToExtract, out ICollection<string> argsAfterExtraction, out string extractedArg)
        {
            extractedArg = String.Empty;
            if (args.Count == 0)
            {
                // Empty input returns an empty array instead of a list, and extractedArg stays
                // String.Empty.
                argsAfterExtraction = new string[0];
                return false;
            }
            ICollection<string> result = new List<string>();
            argToExtract = argToExtract.Trim();
            bool rres = false;
            foreach (var arg in args)
            {
                string trimmed = arg.Trim();
                // This is a prefix match, so with argToExtract "auto" both "-auto" and
                // "/AUTOSTART" match. When several match, all are removed and extractedArg keeps
                // the last one, untrimmed.
                if (trimmed.StartsWith(@"-" + argToExtract, StringComparison.InvariantCultureIgnoreCase) ||
                    trimmed.StartsWith("/" + argToExtract, StringComparison.InvariantCultureIgnoreCase))
                {
                    extractedArg = arg;
                    rres = true;
                    continue;
                }
                result.Add(arg);
            }
            argsAfterExtraction = result;
            return rres;
        }

        public static bool ExtractArg(ICollection<string> args, string argToExtract, out ICollection<string> argsAfterExtraction)
        {
            string temp;
            return ExtractArg(args, argToExtract, out argsAfterExtraction, out temp);
        }
    }
}
