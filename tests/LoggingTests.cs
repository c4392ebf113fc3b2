/*
 * These tests check the file logger and the event aggregator. With the level set to Warn, an Info
 * line is dropped and an Error line is written in the shown format. About a megabyte of further
 * errors pushes the file past its size limit, after which a later write must leave a zip in the
 * archive folder. The aggregator test checks that delivery goes by payload type and that a token
 * unsubscribes its handler.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Honeywell.CPOpen.Tool.ICS.App;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// This polls every 100 ms up to 100 times, which is about ten seconds. It checks once more
        /// at the end, so the result reflects the state after the last sleep.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }

            return condition();
        }

        [Fact]
        public void FileLoggerWritesLinesAtTheLevelAndRollsTheFileOverIntoTheArchive()
        {
            var root = Path.Combine(Path.GetTempPath(), "ics-log-" + Guid.NewGuid());
            var logFile = Path.Combine(root, FileLogConfiguration.LOG_FOLDER_NAME, "ics_log");
            var archive = Path.Combine(root, FileLogConfiguration.LOG_FOLDER_NAME, FileLogConfiguration.ARCHIVE_FOLDER_NAME);
            // SetLogLevel is static, so the level applies to the logging class as a whole and not
            // just to the logger built on the next line.
            FileLogger.SetLogLevel((int) FileLogger.LogLevel.Warn);
            var logger = new FileLogger(new FileManager(root));

            logger.Info("Test", () => "not written");
            logger.Error("Test", () => "written");
            // Log lines reach the file after the call returns, so the file is polled for them.
            Assert.True(WaitFor(() => File.Exists(logFile) && File.ReadAllText(logFile).Contains("written")));
            Assert.DoesNotContain("not written", File.ReadAllText(logFile));
            Assert.Contains("| Error ][Test]: written", File.ReadAllText(logFile));

            // 1100 lines of 1024 characters each are written, which is about 1.1 MB before
            // headers, to push the file past MaxLogfileSize.
            var text = new string('x', 1024);
            for (var i = 0; i < 1100; i++)
            {
                logger.Error("Test", () => text);
            }

            Assert.True(WaitFor(() => new FileInfo(logFile).Length > new FileLogConfiguration().MaxLogfileSize));
            // The test expects this next write, made once the file is over the limit, to move the
            // log into the archive as an ics_log_*.zip file.
            logger.Error("Test", () => "after rollover");
            Assert.True(WaitFor(() => Directory.Exists(archive) && Directory.GetFiles(archive, "ics_log_*.zip").Any()));
        }

        [Fact]
        public void EventAggregatorDeliversToTheSubscribersOfTheEventType()
        {
            var aggregator = new EventAggregator();
            var numbers = 0;
            var texts = 0;
            var token = aggregator.Subscribe<int>(x => numbers += x);
            aggregator.Subscribe<string>(x => texts++);

            aggregator.Publish(5);
            aggregator.Publish("a");
            Assert.True(aggregator.Unsubscribe(token));
            // 7 is published after the token was removed, so numbers must stay at 5.
            aggregator.Publish(7);

            Assert.Equal(5, numbers);
            Assert.Equal(1, texts);
            // With its only subscriber removed, int must report no subscription.
            Assert.False(aggregator.HasSubscribed<int>(null));
        }
    }
}
