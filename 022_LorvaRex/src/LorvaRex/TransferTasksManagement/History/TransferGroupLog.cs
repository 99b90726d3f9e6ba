/*
 * Keeps an event log for one transfer group as an XML file on disk and builds a compressed summary
 * from it. The constructor takes one of three paths: it scans an existing file for its newest
 * timestamp, recreates a file that fails to parse, or creates a new file with the opening content.
 * Each Log overload passes an XML-writing callback to log_write. log_write renders one element,
 * writes it over the file's trailing content, rewrites that trailing content and rewinds so the
 * next entry lands in the same spot. All file access goes through _logFileLocker, and
 * PrepareSummary closes the file, rereads it whole, then reopens it positioned for further
 * appends.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication.Exceptions;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using Utils;
using Encoding = System.Text.Encoding;

namespace LorvaRex.TransferTasksManagement.History
{
	public class TransferGroupLog :  ITransferGroupLog
	{
		public const string LogNameFormat = "{0}.log.xml";
		/// <summary>
		/// Number of bytes log_write rewinds after each write so that the next entry overwrites the
		/// trailing content; it must equal the UTF-8 byte length of LogSchema.TrailingContent.
		/// </summary>
		private const int TrailingContentLength = 14;
		protected ILoggedUserContext _userContext;
		private readonly string _logFile;
		// ReSharper disable InconsistentNaming
		private readonly object _logFileLocker = new object();
		// ReSharper restore InconsistentNaming
		private DateTime _lastActivity = DateTime.MinValue;
		private bool _deleteLast;
		private readonly IUploadTasksStatistics _statisticsManager;
		/// <summary>
		/// Open handle to the log file, or null when closed; while it is null, log_write opens the
		/// file for a single write and closes it again.
		/// </summary>
		private FileStream _file;

		private delegate void WriteCallback(XmlTextWriter xml);

		public TransferGroupLog(ILoggedUserContext userContext, IUploadTasksStatistics statistics, string logPath, Guid transferGroup)
		{
			lock (_logFileLocker)
			{
				_userContext = userContext;
				_statisticsManager = statistics;
				_logFile = Path.Combine(logPath, string.Format(LogNameFormat, transferGroup));

				// An existing file is read here only to restore _lastActivity from the newest
				// timestamp attribute. The handle stays null, so later writes open and close the
				// file per entry until PrepareSummary reopens it.
				if (File.Exists(_logFile))
				{
					XmlTextReader xReader = null;
					bool isValid = false;
					try
					{				
						xReader = new XmlTextReader(_logFile);
						// Clearing the resolver keeps the reader from fetching external DTDs or
						// entities that the file refers to.
						xReader.XmlResolver = null;

						_lastActivity = DateTime.MinValue;
						while (xReader.Read())
						{
							// Every node is probed for the timestamp attribute, and the value is
							// parsed in the current culture, which matches how WriteEventStart
							// formats it.
							if (xReader.MoveToAttribute(LogSchema.ATTR_TIMESTAMP) && xReader.ReadAttributeValue())
							{
								var time = DateTime.Parse(xReader.Value);
								if (_lastActivity < time)
									_lastActivity = time;
							}
						}
					}
					catch (XmlException e)
					{
						Logger.WriteException(_userContext, e);

						// The reader is closed before File.Create so the file is no longer held
						// for reading when it is truncated; setting it to null keeps the finally
						// block from closing it a second time.
						if (xReader != null)
						{ 
							xReader.Close();
							xReader = null;
						}
						// A file that fails to parse is replaced by a fresh one holding only the
						// opening content, and the corruption is logged as its first Info entry;
						// the old entries are lost.
						_file = File.Create(_logFile);
						log_write(LogSchema.OpenLog);

						Log(LogEventType.Info, TransferEventIds.LogCorrupted);
					}
					finally
					{
						if (xReader != null) xReader.Close();
					}
				}
				else
				{
					// The handle created here stays open, so the writes that follow reuse it
					// instead of reopening the file.
					_file = File.Create(_logFile);
					log_write(LogSchema.OpenLog);
				}
			}
		}

		/// <summary>
		/// Opens the existing file and positions the stream just ahead of the closing content, so
		/// new writes go inside the document.
		/// </summary>
		private void open_file()
		{
			_file = File.Open(_logFile, FileMode.Open);
			set_before_close();
		}

		public void Close()
		{
			lock (_logFileLocker)
			{
				if (_file == null)
					return;

				_file.Close();
				_file = null;
			}
		}
		/// <summary>Warning! This call must be made from only one thread. Do not call this concurrently.</summary>
		/// <param name="logContent"></param>
		private void log_write(string logContent)
		{
			bool wasClosed = false;
			// This check runs before the lock, so an invalidated statistics object makes every
			// write throw, including the writes made by the constructor.
			if (!_statisticsManager.Valid) throw new InvalidOperationException("When trying to write log, statistics objects was already invalidated, this is programatic error");

			lock (_logFileLocker)
			{
				// With no open handle, the file is opened only for this write and closed at the
				// end, which leaves the object closed as it was found.
				if (_file == null)
				{
					wasClosed = true;
					open_file();
				}

				if (_deleteLast)
				{
					_deleteLast = false;
					set_before_close();
				}

				// The entry is written at the current position, which is where the previous
				// trailing content began. The trailing content is then appended again, so after
				// each flush the file is a complete document.
				byte[] logBytes = Encoding.UTF8.GetBytes(logContent);
				_file.Write(logBytes, 0, logBytes.Length);

				logBytes = Encoding.UTF8.GetBytes(LogSchema.TrailingContent);
				_file.Write(logBytes, 0, logBytes.Length);

				_file.Flush();
				// Rewinding moves the position back to the start of the trailing content just
				// written. Example: a 40-byte entry written at 100, followed by 14 trailing bytes,
				// ends at 154; the rewind sets the position to 140, where the next entry begins.
				_file.Seek(TrailingContentLength * -1, SeekOrigin.Current);

				if (wasClosed)
					Close();
			}
		}
		/// <summary>Warning! This call must be made from only one thread. Do not call this concurrently.</summary>
		/// <param name="eventDetails"></param>
		private void log_write(WriteCallback eventDetails)
		{
			// Renders one entry as an XML fragment with no declaration, then adds a line break so
			// that each entry sits on its own line.
			var str = new StringWriter();
			var xml = new XmlTextWriter(str);
			eventDetails.Invoke(xml);
			str.WriteLine();
			log_write(str.ToString());
		}

		/// <summary>
		/// Opens an element named after the lowercased event type and adds its attributes. The
		/// element is left open, so each caller writes any path or details and then one
		/// WriteEndElement per element it opened.
		/// </summary>
		internal void WriteEventStart(LogEventType type, XmlTextWriter xml, string eventId, int detailLevel)
		{
			xml.WriteStartElement(type.ToString().ToLower());

			DateTime timestamp = DateTime.Now;
			// The timestamp uses the current culture's default format, which the constructor reads
			// back with DateTime.Parse.
			xml.WriteAttributeString(LogSchema.ATTR_TIMESTAMP, timestamp.ToString());
			_lastActivity = DateTime.Now;

			// A detail level of 0 and an empty event id are both left out of the XML.
			if (detailLevel != 0)
				xml.WriteAttributeString(LogSchema.ATTR_DETAIL_LEVEL, detailLevel.ToString());

			if (eventId != string.Empty)
				xml.WriteAttributeString(LogSchema.ATTR_EVENT_ID, eventId);
		}


		/// <summary>
		/// Entry with the standard attributes plus the file's full path as the path attribute.
		/// </summary>
		public void Log(LogEventType type, CymeVelLocalPath transferingFile, string eventId, int detailLevel = 0)
		{
			log_write(xml =>
			                                          	{
			                                          		WriteEventStart(type, xml, eventId, detailLevel);
			                                          		xml.WriteAttributeString(LogSchema.ATTR_PATH, transferingFile.FullPath);
			                                          		xml.WriteEndElement();
			                                          	});
		}

		/// <summary>
		/// The details text goes into a child element, and the writer escapes it there.
		/// </summary>
		public void Log(LogEventType type, CymeVelLocalPath transferingFile, string eventId, string details, int detailLevel = 0)
		{
			log_write(xml =>
			                                          	{
			                                          		WriteEventStart(type, xml, eventId, detailLevel);
			                                          		xml.WriteAttributeString(LogSchema.ATTR_PATH, transferingFile.FullPath);
			                                          		xml.WriteStartElement(LogSchema.ELEMENT_DETAILS);
			                                          		xml.WriteValue(details);
			                                          		xml.WriteEndElement();
			                                          		xml.WriteEndElement();
			                                          	});
		}

		/// <summary>
		/// details serializes itself inside the details element; the two end calls close that
		/// element and then the entry.
		/// </summary>
		public void Log(LogEventType type, CymeVelLocalPath transferingFile, string eventId, ITransferEventDetails details, int detailLevel = 0)
		{
			log_write(xml =>
			                                          	{
			                                          		WriteEventStart(type, xml, eventId, detailLevel);
			                                          		xml.WriteAttributeString(LogSchema.ATTR_PATH, transferingFile.FullPath);
			                                          		xml.WriteStartElement(LogSchema.ELEMENT_DETAILS);
			                                          		details.Serialize(xml);
			                                          		xml.WriteEndElement();
			                                          		xml.WriteEndElement();
			                                          	});
		}

		/// <summary>
		/// Entry without a path attribute, so PrepareSummary counts it directly instead of through
		/// a path's last entry.
		/// </summary>
		public void Log(LogEventType type, string eventId, ITransferEventDetails details, int detailLevel = 0)
		{
			log_write(xml =>
			                               	{
			                               		WriteEventStart(type, xml, eventId, detailLevel);
			                               		xml.WriteStartElement(LogSchema.ELEMENT_DETAILS);
			                               		details.Serialize(xml);
			                               		xml.WriteEndElement();
			                               		xml.WriteEndElement();
			                               	});

		}

        public void Log(LogEventType type, string eventId, int detailLevel = 0)
        {
            log_write(xml =>
            {
                WriteEventStart(type, xml, eventId, detailLevel);
                xml.WriteEndElement();
            });
        }

        /// <summary>
        /// Exceptions always use the UncategorizedException event id, and their full ToString
        /// output, stack trace included, becomes the details.
        /// </summary>
        public void Log(LogEventType type, Exception details, int detailLevel = 0)
		{
			log_write(xml =>
			                                                               	{
			                                                               		WriteEventStart(type, xml, TransferEventIds.UncategorizedException, detailLevel);
			                                                               		xml.WriteStartElement(LogSchema.ELEMENT_DETAILS);
			                                                               		xml.WriteValue(details.ToString());
			                                                               		xml.WriteEndElement();
			                                                               		xml.WriteEndElement();
			                                                               	});
		}

		public void Log(LogEventType type, string eventId, string details, int detailLevel = 0)
		{
			log_write(xml =>
			                               	{
			                               		WriteEventStart(type, xml, eventId, detailLevel);
			                               		xml.WriteStartElement(LogSchema.ELEMENT_DETAILS);
			                               		xml.WriteValue(details);
			                               		xml.WriteEndElement();
			                               		xml.WriteEndElement();
			                               	});
		}

		/// <summary>
		/// Searches backward for a '&lt;' byte, starting 13 bytes before the end, and positions the
		/// stream relative to the first one it finds.
		/// </summary>
		private void set_before_close()
		{
			const byte expected = (byte)'<';

			long pos = TrailingContentLength * -1 + 1;
			_file.Seek(pos, SeekOrigin.End);

			// ReadByte advances one byte, so after each miss the stream seeks one byte further
			// back. Example: in a 100-byte file the search starts at offset 87, and if that byte
			// is '<' the stream is left at 88.
			while (_file.ReadByte() != expected && -pos < _file.Length)
			{
				--pos;
				_file.Seek(pos, SeekOrigin.End);
			}

			// Reaching the start of the file without finding '<' means no end marker could be
			// located, and an exception is thrown.
			if (-pos >= _file.Length)
				throw new Exception(LogSchema.CantFindExpectedEndOfFileMsg);

			// Stepping back two bytes from just after the '<' leaves the position one byte before
			// it; in the example, 88 becomes 86.
			_file.Seek(-2, SeekOrigin.Current);
		}

		/// <summary>
		/// The handle is closed before deletion because File.Open shares nothing by default, and an
		/// open handle would block the delete.
		/// </summary>
		public void Remove()
		{
			lock (_logFileLocker)
			{
				if (_file != null)
					Close();
				File.Delete(_logFile);
			}
		}

		/// <summary>
		/// Maps an exception to an event id: missing files or directories become Info entries, and
		/// the other cases become Error entries, some with e.ToString() as details. The first
		/// matching test wins, and a ConnectionLostException writes nothing.
		/// </summary>
		public void LogTranslated(Exception e, CymeVelLocalPath localPath, int detailLevel = 0)
		{
			if (e is FileNotFoundException || e is FileMissingException)
			{
				Log(LogEventType.Info, localPath, TransferEventIds.FileLocallyNotExist);
			}
			else if ((e is DirectoryNotFoundException || e is DirectoryMissingException))
			{
				Log(LogEventType.Info, localPath, TransferEventIds.DirectoryLocallyNotExists);
			}
			else if (e is ConnectionLostException)
			{
			}
			else if (e is ProxyException)
			{
				Log(LogEventType.Error, localPath, TransferEventIds.ProxyError);
			}
			else if (e is UnableToCreateWorkingCopyException)
			{
				// Working-copy failures are split further by subtype; any subtype not listed falls
				// to VSSOtherProblem with the full exception text.
				if (e is SnapshotDoesntContainFileException)
				{
					Log(LogEventType.Info, localPath, TransferEventIds.FileLocallyNotExist);
				}
				else if (e is NotEnoughDiskSpaceToCreateSnapshotException || e is VSSOutOfResourceException)
				{
					Log(LogEventType.Error, localPath, TransferEventIds.VSSNotEnoughResource);
				}
				else if (e is NotVSSRelatedFileStreamException)
				{
					Log(LogEventType.Error, localPath, TransferEventIds.LocalFileAccessProblem, e.ToString());
				}
				else
				{
					Log(LogEventType.Error, localPath, TransferEventIds.VSSOtherProblem, e.ToString());
				}
			}
			else if (e is RSyncException)
			{
				Log(LogEventType.Error, localPath, TransferEventIds.RSyncProblem, e.ToString());
			}
			else if (e is System.Collections.Generic.KeyNotFoundException)
			{
				Log(LogEventType.Error, localPath, TransferEventIds.EncryptionKeyNotFound);
			}
			else
			{
				Log(LogEventType.Error, localPath, TransferEventIds.AnotherTransferProblem, e.ToString());
			}
		}


		/// <summary>
		/// Closes the file and rereads it from the start. It builds a gzip-compressed XML document
		/// with a summary element holding every error and fatal entry and a summaryInfo element
		/// holding counts, then reopens the file and leaves it open.
		/// </summary>
		public ITransferLogSummary PrepareSummary()
		{
			lock (_logFileLocker)
			{
				Close();

				var xReader = new XmlTextReader(_logFile);
				xReader.XmlResolver = null;

				// Holds the last examined entry for each path; these final entries decide the
				// success, omitted, warning and other counts.
				var pathsOverview = new System.Collections.Generic.Dictionary<CymeVelLocalPath, LogEntry>();

				int enqueued = 0;
				int succeed = 0;
				int warnings = 0;
				int errors = 0;
				int omitted = 0;
				int uncompleted = 0;
				int other = 0;

				using (MemoryStream xmlMemoryStream = new MemoryStream())
				{
					using (var xml = new XmlTextWriter(xmlMemoryStream, new UTF8Encoding(false)))
					{					
						xml.WriteStartDocument();

						xml.WriteStartElement("log");
						xml.WriteStartElement("summary");

						while (xReader.Read())
						{
							// Only info, done, error and fatal elements are examined. Other element
							// types still count per path only through the last entry seen for that
							// path.
							if (xReader.Name != "info" && xReader.Name != "done" && xReader.Name != "error" && xReader.Name != "fatal")
								continue;

							var type = xReader.Name;
							var byPath = xReader.GetAttribute(LogSchema.ATTR_PATH);
							var path = byPath == null ? null : CymeVelLocalPath.Wrap(byPath);
							var prevEntry = path != null && pathsOverview.ContainsKey(path) ? pathsOverview[path] : null;
							var timestamp = xReader.GetAttribute(LogSchema.ATTR_TIMESTAMP);
							var eventId = xReader.GetAttribute(LogSchema.ATTR_EVENT_ID);

							if (eventId == null) //skip over start tags
							{
								xReader.Skip();
								continue;
							}

							// ReadInnerXml moves the reader past the element's end tag, so the
							// next Read continues with the node that follows.
							var details = xReader.ReadInnerXml();
							var newEntry = new LogEntry(type, eventId, details, timestamp, byPath);

							// An enqueued entry counts once per path, the first time that path
							// appears; a pathless enqueued entry has no previous entry and so
							// counts every time.
							if (eventId == TransferEventIds.TransferEnqueued && prevEntry == null)
								enqueued++;

							if (type == LogSchema.ELEMENT_ERROR)
							{
								// Pathless errors count here, while errors with a path count only
								// through their path's final entry; every error and fatal entry is
								// copied into the summary either way.
								if (path == null) errors++; //no path specified
								newEntry.WriteXml(xml);
							}
							else if (type == LogSchema.ELEMENT_FATAL)
							{
								if (path == null) uncompleted++; //no path specified
								newEntry.WriteXml(xml);
							}

							if (byPath != null)
							{
								if (prevEntry == null)
									pathsOverview.Add(path, newEntry);
								else
									pathsOverview[path] = newEntry;
							}
						}
						xReader.Close();
						xml.WriteEndElement(); //end summary

						// Only each path's final entry is weighed. Example: a path logged as an
						// error and later done with TransferSucceeded counts as one success and no
						// warning.
						foreach (var entry in pathsOverview.Values)
						{
							LogEventType type = entry.GetEventType();
							// A final Info or Error counts as a warning; a final Done splits into
							// succeeded, omitted or other; any other final type goes to other.
							if (type == LogEventType.Error || type == LogEventType.Info)
								warnings++;
							else if (type == LogEventType.Done)
							{
								if (entry.GetCategory() == TransferEventIds.TransferSucceeded)
									succeed++;
								else if (entry.GetCategory() == TransferEventIds.TransferOmitted)
									omitted++;
								else
									other++;
							}
							else
								other++;
						}						

						xml.WriteStartElement("summaryInfo");

						xml.WriteStartElement("total");
						xml.WriteValue(enqueued);
						xml.WriteEndElement();

						xml.WriteStartElement("successful");
						xml.WriteValue(succeed);
						xml.WriteEndElement();

						xml.WriteStartElement("omitted");
						xml.WriteValue(omitted);
						xml.WriteEndElement();

						xml.WriteStartElement("warnings");
						xml.WriteValue(warnings);
						xml.WriteEndElement();
                        
						xml.WriteStartElement("errors");
						xml.WriteValue(errors);
						xml.WriteEndElement();

						xml.WriteStartElement("interrapted");
						xml.WriteValue(uncompleted);
						xml.WriteEndElement();

						xml.WriteStartElement("other");
						xml.WriteValue(other);
						xml.WriteEndElement();

						xml.WriteEndElement();//end summaryInfo

						xml.WriteEndElement(); //end log

						xml.WriteEndDocument();
						xml.Flush();

						// Length is read before Close because closing the writer also closes the
						// memory stream; the buffer is still read below.
						long length = xmlMemoryStream.Length;

						xml.Close();

						var outputMemoryStream = new MemoryStream();
						var gzipOutputStream = new System.IO.Compression.GZipStream(outputMemoryStream, System.IO.Compression.CompressionMode.Compress);

						// Only the first length bytes are compressed, because GetBuffer returns
						// the whole underlying array, which can be larger than the data written.
						gzipOutputStream.Write(xmlMemoryStream.GetBuffer(), 0, (int)length);
						gzipOutputStream.Flush();
						// Closing the gzip stream writes the remaining compressed data and the
						// gzip footer into outputMemoryStream.
						gzipOutputStream.Close();
						gzipOutputStream.Dispose();

						var zippedStream = outputMemoryStream.GetBuffer();
						// The reopened handle stays open and is positioned for appends, so later
						// writes stop opening and closing the file for each entry.
						open_file();
						// The omitted count appears only in the compressed XML and is not passed
						// to the summary's constructor.
						return new TransferLogSummary(enqueued, succeed, warnings, uncompleted, errors, other, zippedStream);
					}
				}
			}
		}
	}
}
