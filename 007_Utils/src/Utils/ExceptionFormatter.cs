using System;
using System.Text;

namespace Utils
{
    /// <summary>
    /// Formats an exception with its inner exceptions for the log, each level indented further.
    /// </summary>
    public static class ExceptionFormatter
    {
        public static string Format(Exception ex, int level)
        {
            if (ex == null)
                return string.Empty;

            string indent = new string(' ', level * 4);
            var text = new StringBuilder();
            text.AppendFormat("{0}{1}: {2}", indent, ex.GetType().FullName, ex.Message).AppendLine();
            if (ex.StackTrace != null)
            {
                foreach (string line in ex.StackTrace.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                    text.Append(indent).AppendLine(line);
            }

            var aggregate = ex as AggregateException;
            if (aggregate != null)
            {
                foreach (Exception inner in aggregate.InnerExceptions)
                    text.Append(indent).AppendLine("Inner exception:").Append(Format(inner, level + 1));
            }
            else if (ex.InnerException != null)
            {
                text.Append(indent).AppendLine("Inner exception:").Append(Format(ex.InnerException, level + 1));
            }
            return text.ToString();
        }
    }
}
