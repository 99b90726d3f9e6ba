/*
 * Static helpers with no shared state: a ToString that never throws, packing four file attribute
 * flags into a small integer and back, comparing timestamps to the whole second, reading a MIME
 * type from the registry, upcasting collections, and wrapping remoting calls. The remoting
 * wrappers react to two specific RemotingException messages, either by retrying once or by running
 * a callback. The generic retry passes its work to the Action retry, and the date comparison uses
 * the truncation helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using RalvoRix.Paths.LocalPaths;
using Microsoft.Win32;
using Utils;

namespace RalvoRix
{
    public static class Extensions
    {
        /// <summary>
        /// Never lets an exception escape: a null argument or an exception from ToString becomes a
        /// descriptive string instead.
        /// </summary>
        public static string ToStringSafe(object o)
        {
            if (o == null)
            {
                return "RalvoRix.Extensions.ToStringSafe got null param";
            }
            try
            {
                return o.ToString();
            }
            catch (Exception ex)
            {
                return string.Format("RalvoRix.Extensions.ToStringSafe got exeption - {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Packs Archive into bit 0, Hidden into bit 1, ReadOnly into bit 2 and System into bit 3,
        /// and drops every other attribute, so the result is 0 to 15. Example: Hidden | ReadOnly
        /// gives 2 + 4 = 6.
        /// </summary>
        public static sbyte FileAttributesToSbyte(this FileAttributes attributes)
        {
            Int16 archiveFlag = Convert.ToInt16((attributes & FileAttributes.Archive) == FileAttributes.Archive);
            Int16 hiddenFlag = Convert.ToInt16((attributes & FileAttributes.Hidden) == FileAttributes.Hidden);
            Int16 readOnlyFlag = Convert.ToInt16((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
            Int16 systemFlag = Convert.ToInt16((attributes & FileAttributes.System) == FileAttributes.System);
            sbyte returnedSbyte = (sbyte) (archiveFlag + (hiddenFlag << 1) + (readOnlyFlag << 2) + (systemFlag << 3));
            return returnedSbyte;
        }

        /// <summary>
        /// Reverses FileAttributesToSbyte with the same bit layout and ignores bits above 3, so 6
        /// yields Hidden | ReadOnly and 0 yields an empty flag set. It takes a byte while the
        /// packer returns sbyte, so callers must cast between them.
        /// </summary>
        public static FileAttributes SbyteToFileAttributes(byte attributes)
        {
            FileAttributes returnedAttributes = (FileAttributes) 0;
            if ((attributes & 0x01) != 0)
            {
                returnedAttributes |= FileAttributes.Archive;
            }
            if ((attributes & 0x08) != 0)
            {
                returnedAttributes |= FileAttributes.System;
            }
            if ((attributes & 0x02) != 0)
            {
                returnedAttributes |= FileAttributes.Hidden;
            }
            if ((attributes & 0x04) != 0)
            {
                returnedAttributes |= FileAttributes.ReadOnly;
            }
            return returnedAttributes;
        }

        //http://social.msdn.microsoft.com/Forums/vstudio/en-US/36062811-5eae-4c8d-ae21-05ad7d9cd6d9/datetime-tolocaltime-returns-different-seconds-than-before-conversion?forum=csharpgeneral
        //datetime precision on a NTFS file system is very high - accoring to the link above, 1,0E-07 seconds.
        //than when I get a datetime of a local file, it holds all of it's precision, but when I try to get the windows ftp server's LastModificationTime, 
        //I get an incomplete DateTime object - with the miliseconds precision set to 0. That's probably because the last modification datetime in ftp servers is accurate only to a minute,
        private static DateTime GetSecondsAccurateDateTime(DateTime dTime)
        {
            DateTime newTime = dTime;
            // Rebuilding from the components truncates milliseconds and smaller ticks rather than
            // rounding them, and the result has Kind Unspecified.
            return new DateTime(newTime.Year, newTime.Month, newTime.Day, newTime.Hour, newTime.Minute, newTime.Second);
        }

        /// <summary>
        /// DateTime equality compares ticks only, so Kind is ignored. Example: 10:00:05.900 and
        /// 10:00:05.100 are equal, but 10:00:05.999 and 10:00:06.000 are not, because each side is
        /// truncated on its own.
        /// </summary>
        public static bool AreDatesEqualIgnoringMiliseconds(DateTime x, DateTime y)
        {
            return GetSecondsAccurateDateTime(x) == GetSecondsAccurateDateTime(y);
        }

        /// <summary>
        /// Opens the lower-cased extension under HKEY_CLASSES_ROOT and returns its "Content Type"
        /// value; an unregistered extension, or a key without that value, yields an empty string.
        /// </summary>
        public static string GetMimeType(this string fileName)
        {
            string mimeType = string.Empty;
            string ext = Path.GetExtension(fileName).ToLower();
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(ext);

            if (rk != null)
            {
                if (rk.GetValue("Content Type") != null)
                {
                    return rk.GetValue("Content Type").ToString();
                }
            }

            return mimeType;
        }

        /// <summary>
        /// Copies each element into a new List, so a collection of a derived type can be passed
        /// where a collection of its base type is expected; the input is left unchanged.
        /// </summary>
        public static ICollection<BaseType> TransformCollection<BaseType, ChildType>(ICollection<ChildType> childrenCollection)
        where ChildType : BaseType
        {
            List<BaseType> base_classNodes = new List<BaseType>();
            foreach (ChildType childNode in childrenCollection)
            {
                base_classNodes.Add(childNode);
            }
            return base_classNodes;
        }

        public static TResult RetryOnEvilRemotingException<TResult>(Func<TResult> method)
        {
            // The closure captures the result, so when the first attempt fails with a matching
            // message the value comes from the retry.
            TResult result = default(TResult);
            RetryOnEvilRemotingException(() => { result = method(); });
            return result;
        }

        /// <summary>
        /// Runs the action, and if it throws a RemotingException whose message contains either
        /// matched phrase, waits 100 ms and runs it once more. A second failure, or any other
        /// exception, reaches the caller.
        /// </summary>
        public static void RetryOnEvilRemotingException(Action method)
        {
            try
            {
                method();
            }
            catch (RemotingException ex)
            {
                if (ex.Message.Contains("ChannelHelper.ReadMessageContent() old Response") ||
                    ex.Message.Contains("Failed to get a response from"))
                {
                    Logger.WriteText("Got evil remoting exception, waiting for .1 secs and retrying");
                    System.Threading.Thread.Sleep(100);

                    // This retry is outside the try block, so its exceptions are not caught again.
                    method();
                }
                else
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
            }
        }

        /// <summary>
        /// Does not run the action again: a matching RemotingException is logged and swallowed,
        /// methodOnFail runs if given, and the call returns normally. Other RemotingExceptions are
        /// logged and rethrown, and exceptions of other types pass through untouched.
        /// </summary>
        public static void CatchEvilRemotingException(this Action method, Action methodOnFail = null)
        {
            try
            {
                method();
            }
            catch (RemotingException ex)
            {
                if (ex.Message.Contains("ChannelHelper.ReadMessageContent() old Response") ||
                    ex.Message.Contains("Failed to get a response from"))
                {
                    Logger.WriteText("Got evil remoting exception, executing onFail method");
                    if (methodOnFail != null)
                        methodOnFail();
                }
                else
                {
                    Logger.WriteText("Rethrowing exception...");
                    throw;
                }
            }
        }
    }
}
