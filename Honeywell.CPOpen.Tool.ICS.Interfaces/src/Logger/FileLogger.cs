/*
 * Writes log messages to a file in the background. Each level method checks the shared minimum
 * level, formats the message with a timestamp, level and tag, and puts it on an in-memory queue; a
 * long-running task started by the constructor drains that queue about every 300 ms and appends
 * the lines in one write. Before each write the current path is looked up, and if the file has
 * grown past the size limit it is compressed into the archive folder and deleted on a separate
 * task, after which writing goes on under the same file name. The level and both locks are static,
 * so every instance shares them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger
{
    public class FileLogger : ILogger
    {
        /// <summary>
        /// Levels compare by ordinal: Trace 0, Info 1, Debug 2, Warn 3, Error 4, Fatal 5; a message
        /// is kept when its level is at or above the minimum.
        /// </summary>
        public enum LogLevel
        {
            Trace,
            Info,
            Debug,
            Warn,
            Error,
            Fatal
        }

        private IFileManager _fileService;

        private string _currentLogFileName;

        private FileLogConfiguration _config;

        /// <summary>
        /// Static, so SetLogLevel changes filtering for every instance; by default only Error and
        /// Fatal are written.
        /// </summary>
        private static LogLevel _minLogLevel = LogLevel.Error;

        private static object WriteLock = new object();

        private static object ArchiveLock = new object();

        /// <summary>
        /// Filled by any thread through the level methods and emptied only by SaveLogRecord.
        /// </summary>
        private ConcurrentQueue<string> _logMessageQueue = new ConcurrentQueue<string>();

        public FileLogger(IFileManager fileService)
        {
            _fileService = fileService;
            _config = new FileLogConfiguration();
            // The drain loop starts at construction and never ends, so each instance keeps its own
            // background loop for the life of the process.
            Start();
        }

        private string CurrentLogFilePath
        {
            get
            {
                // The name is always reset to the base name, so the live file keeps one name and
                // only the archives carry timestamps.
                if (_currentLogFileName == null)
                {
                    _currentLogFileName = _config.LogFileName;
                }

                // Rolls over only once the size exceeds MaxLogfileSize: a file of 1,048,576 bytes
                // is kept, one of 1,048,577 is archived.
                if (_fileService.FileSize(Path.Combine(FileLogConfiguration.LOG_FOLDER_NAME, _currentLogFileName)) >
                    _config.MaxLogfileSize)
                {
                    // The timestamp in the archive name keeps successive archives from overwriting
                    // each other.
                    var fileName = string.Format(_config.LogArchiveFileNameFormat, _config.LogFileName,
                        DateTime.Now.ToString("MM-dd-yy_H.mm.ss.fff"));
                    // Compression and deletion run off the writing thread; ArchiveLock makes
                    // overlapping rollovers run one at a time.
                    Task.Run(() =>
                    {
                        lock (ArchiveLock)
                        {
                            _fileService.CompressFile(
                                Path.Combine(FileLogConfiguration.LOG_FOLDER_NAME, _config.LogFileName),
                                Path.Combine(
                                    $"{FileLogConfiguration.LOG_FOLDER_NAME}/{FileLogConfiguration.ARCHIVE_FOLDER_NAME}",
                                    fileName));
                            _fileService.DeleteFile(
                                Path.Combine(FileLogConfiguration.LOG_FOLDER_NAME, _config.LogFileName));
                        }
                    }).ContinueWith(HandleException);
                    _currentLogFileName = _config.LogFileName;
                }

                return Path.Combine(FileLogConfiguration.LOG_FOLDER_NAME, _currentLogFileName);
            }
        }

        private string FormatLogMessage(string tag, string message, LogLevel level)
        {
            return string.Format(_config.LogMessageFormat, DateTime.Now, level.ToString(), tag, message);
        }

        private void Start()
        {
            // Exceptions from a single drain are traced and the loop goes on, so one failed write
            // does not stop logging.
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    try
                    {
                        SaveLogRecord();
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                    }
                    // The pause sets the batch interval: messages wait up to about 300 ms before
                    // reaching the file.
                    Task.Delay(300).Wait();
                }
            }, TaskCreationOptions.LongRunning).ContinueWith(HandleException);
        }

        /// <summary>
        /// Reports a faulted task through the diagnostics trace, since nothing else observes these
        /// background tasks.
        /// </summary>
        private void HandleException(Task task)
        {
            if (task.IsFaulted)
            {
                var exception = task.Exception;
                System.Diagnostics.Trace.TraceError(exception.ToString());
            }
        }

        private void SaveLogRecord()
        {
            lock (WriteLock)
            {
                // Takes the count first, so messages enqueued during the drain wait for the next
                // cycle instead of extending this batch.
                var length = _logMessageQueue.Count();
                var messages = new List<string>(length);
                for (int i = 0; i < length; i++)
                {
                    string message = null;
                    if (_logMessageQueue.TryDequeue(out message))
                    {
                        messages.Add(message);
                    }
                }

                // An empty batch skips the path lookup, so no rollover check or file write happens
                // when nothing was logged.
                if (messages.Count > 0)
                {
                    _fileService.WriteLines(CurrentLogFilePath, messages.ToArray());
                }
            }
        }

        /// <summary>
        /// Takes an int and casts it, so the caller must pass an ordinal from 0 to 5; the cast
        /// itself does not check the range.
        /// </summary>
        public static void SetLogLevel(int newLogLevel)
        {
            if ((int) _minLogLevel != newLogLevel)
            {
                _minLogLevel = (LogLevel) newLogLevel;
            }
        }

        public void Debug(string tag, Func<string> message)
        {
            // The message delegate is invoked only after the level passes, so costly text is never
            // built for a filtered message.
            if ((int) _minLogLevel <= (int) LogLevel.Debug)
            {
                var msgFormat = FormatLogMessage(tag, message.Invoke(), LogLevel.Debug);
                _logMessageQueue.Enqueue(msgFormat);
            }
        }

        public void Error(string tag, Func<string> message)
        {
            if ((int) _minLogLevel <= (int) LogLevel.Error)
            {
                var msgFormat = FormatLogMessage(tag, message.Invoke(), LogLevel.Error);
                _logMessageQueue.Enqueue(msgFormat);
            }
        }

        public void Fatal(string tag, Func<string> message)
        {
            if ((int) _minLogLevel <= (int) LogLevel.Fatal)
            {
                var msgFormat = FormatLogMessage(tag, message.Invoke(), LogLevel.Fatal);
                _logMessageQueue.Enqueue(msgFormat);
            }
        }

        public void Info(string tag, Func<string> message)
        {
            if ((int) _minLogLevel <= (int) LogLevel.Info)
            {
                var msgFormat = FormatLogMessage(tag, message.Invoke(), LogLevel.Info);
                _logMessageQueue.Enqueue(msgFormat);
            }
        }

        public void Trace(string tag, Func<string> message)
        {
            if ((int) _minLogLevel <= (int) LogLevel.Trace)
            {
                var msgFormat = FormatLogMessage(tag, message.Invoke(), LogLevel.Trace);
                _logMessageQueue.Enqueue(msgFormat);
            }
        }

        public void Warn(string tag, Func<string> message)
        {
            if ((int) _minLogLevel <= (int) LogLevel.Warn)
            {
                var msgFormat = FormatLogMessage(tag, message.Invoke(), LogLevel.Warn);
                _logMessageQueue.Enqueue(msgFormat);
            }
        }
    }
}
