/*
 * Drives an application download through the presenter to controller 3501, then checks the result
 * callbacks, the progress reports and what the device reports afterwards over BACnet reads. Each
 * download writes a new folder holding a 3000-byte vav.app and collects the result callbacks into
 * a blocking queue. It requires exactly the expected number of results, each within
 * TestProgram.Patience, and no further result within one more second. Other tests cover a wrong
 * password, a file with no extension, a device instance that does not answer under a shortened
 * response time, and finding a controller row by its unique id.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The application download through 006's presenter, down to the stand-in's controller 3501 (password "3501").
    /// </summary>
    public class ApplicationDownloadTests
    {
        /// <summary>
        /// The download target, and also the Device object instance read back to find the stored
        /// configuration file.
        /// </summary>
        private const int Device = 3501;

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this Create call runs once
        /// per test.
        /// </summary>
        private readonly IApplicationDownloaderPresenter _presenter = TestProgram.Container.Create<IApplicationDownloaderPresenter>();

        /// <summary>
        /// Writes length bytes where byte i is i*7 cut to a byte; for example index 40 gives 280,
        /// which wraps to 24. The file is named vav.app, so it has an extension.
        /// </summary>
        private static string NewFolder(int length)
        {
            var folder = TestDatabase.NewPath();
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "vav.app"), Enumerable.Range(0, length).Select(x => (byte)(x * 7)).ToArray());
            return folder;
        }

        /// <summary>
        /// Downloads and gathers the results that come within the patience, up to the count; no more may follow.
        /// </summary>
        private List<FileDownloadResult> Download(int device, string password, int results, ConcurrentBag<FileProgressData> progress = null)
        {
            var received = new BlockingCollection<FileDownloadResult>();
            // The folder always holds 3000 bytes, whatever the caller expects. The
            // null-conditional call drops progress when no bag is given, and results may arrive on
            // another thread, hence the BlockingCollection.
            _presenter.Download(device, NewFolder(3000), password, x => progress?.Add(x), received.Add);
            var list = new List<FileDownloadResult>();
            FileDownloadResult result;
            // Because of the short-circuit order, no result is taken once the count is reached; a
            // wait of Patience with nothing arriving ends the loop early.
            while (list.Count < results && received.TryTake(out result, TestProgram.Patience))
            {
                list.Add(result);
            }

            Assert.Equal(results, list.Count);
            // A one-second wait must find nothing, so a second result after the expected ones
            // fails the test.
            Assert.False(received.TryTake(out result, TimeSpan.FromSeconds(1)));
            return list;
        }

        /// <summary>
        /// Reads one property through the point checkout handler and returns the value of the first
        /// property answered, failing if none arrives within Patience.
        /// </summary>
        private static string ReadFromDevice(BacnetObjectType type, uint instance, BacnetPropertyType property)
        {
            var answered = new BlockingCollection<BacnetProperty>();
            TestProgram.Container.Create<IPointCheckoutBacnetHandler>().ReadPointProperties(Device,
                new[] { new BacnetProperty { ParentBacnetObjectType = type, ParentObjectInstanceId = instance, PropertyId = (uint)property } },
                x => x.BacnetProperties.ToList().ForEach(answered.Add));
            BacnetProperty read;
            Assert.True(answered.TryTake(out read, TestProgram.Patience));
            return read.Value;
        }

        [Fact]
        public void ApplicationDownloadThroughThePresenterEndsInSuccessAndTheDeviceHoldsTheFile()
        {
            // The progress callback may run on another thread, so the reports go into a
            // thread-safe bag.
            var progress = new ConcurrentBag<FileProgressData>();

            var result = Download(Device, "3501", 1, progress).Single();

            Assert.True(result.IsDownloadComplete, result.ReasonForFailure);
            // Progress at 100 is polled for rather than checked once, since it need not be
            // recorded by the time the result arrives.
            Assert.True(TestProgram.WaitFor(() => progress.Any(x => x.PercentageDownloadedRoundOff == 100)));
            // Masking with 0x3FFFFF keeps the low 22 bits, the instance part of a BACnet object
            // identifier, and that instance then addresses the File object read below.
            var file = uint.Parse(ReadFromDevice(BacnetObjectType.Deviceobject, Device, BacnetPropertyType.ConfigurationFiles)) & 0x3FFFFF;
            Assert.Equal("app", ReadFromDevice(BacnetObjectType.File, file, BacnetPropertyType.ObjectName));
            // Matches the 3000 bytes that Download writes through NewFolder.
            Assert.Equal("3000", ReadFromDevice(BacnetObjectType.File, file, BacnetPropertyType.FileSize));
        }

        /// <summary>
        /// The controller refuses the restore: the download ends there, in one failure.
        /// </summary>
        [Fact]
        public void ApplicationDownloadWithAWrongPasswordEndsInFailure()
        {
            var result = Download(Device, "wrong", 1).Single();

            Assert.False(result.IsDownloadComplete);
            // The error class and code from the device's answer are compared as one pair.
            Assert.Equal(new uint[] { 4, 26 }, new[] { result.BacnetProperty.ErrorClass, result.BacnetProperty.ErrorCode });
        }

        /// <summary>
        /// A file without an extension stops the download before it starts; its progress is not passed on during a
        /// later download.
        /// </summary>
        [Fact]
        public void ADownloadThatDoesNotStartLeavesNoProgressSubscribed()
        {
            // The 100-byte file is renamed to "notes", which leaves it without an extension.
            var folder = NewFolder(100);
            File.Move(Path.Combine(folder, "vav.app"), Path.Combine(folder, "notes"));
            var stale = new ConcurrentBag<FileProgressData>();
            var progress = new ConcurrentBag<FileProgressData>();

            // Calls the BACnet handler directly rather than the presenter; its progress callback
            // feeds the stale bag.
            Assert.ThrowsAny<Exception>(() => TestProgram.Container.Create<IApplicationDownloaderBacnetHandler>().Download(Device, folder, "3501", stale.Add, x => { }));
            // A later, successful download through the presenter; any progress subscription left
            // over from the failed call would now add to stale as well.
            Download(Device, "3501", 1, progress);

            Assert.True(TestProgram.WaitFor(() => progress.Any(x => x.PercentageDownloadedRoundOff == 100)));
            // Checked only after progress reached 100, so reports from the second download have
            // already come in.
            Assert.Empty(stale);
        }

        /// <summary>
        /// The search for the controller waits the shortest response time the framework takes.
        /// </summary>
        [Fact]
        public void ApplicationDownloadToAnOfflineControllerEndsInFailure()
        {
            var responseTime = TestProgram.Container.Create<IControllerResponseTime>();
            // 1 is the shortest response time the framework takes, so the search for the missing
            // controller ends quickly.
            responseTime.SetResponseTime(1);
            FileDownloadResult result;
            try
            {
                // Instance 3599 with an empty password; the download is expected to find no
                // controller there.
                result = Download(3599, "", 1).Single();
            }
            finally
            {
                // Restored in finally, because tests share one container and run one at a time,
                // and the assertions in Download can throw.
                responseTime.SetResponseTime(2000);
            }

            Assert.False(result.IsDownloadComplete);
            Assert.Equal("Controller not found", result.ReasonForFailure);
        }

        /// <summary>
        /// After a download the screen finds the controller by the scanned unique id and clears its mapped device
        /// instance; the unique id stays.
        /// </summary>
        [Fact]
        public void TheControllerWithTheUniqueIdIsFoundAndItsMappedDeviceInstanceReset()
        {
            var uniqueId = Guid.NewGuid().ToString();
            var controller = new Controller { Guid = Guid.NewGuid().ToString(), ProjectId = TestProgram.ProjectId + 1000, ControllerName = "VAV-3501", ControllerTypeId = 2,
                InstanceNumber = Device, UniqueId = uniqueId, MappedDeviceInstance = Device, SubnetId = 1 };
            // The row is given its own unique id, mapped device instance and a project id other
            // than TestProgram.ProjectId.
            TestDatabase.Repository<Controller>().Insert(controller, false);

            var found = _presenter.GetControllerWithMatchingUniqueId(uniqueId);
            _presenter.ResetMappedDeviceInstance(found);

            Assert.Equal(controller.Id, found);
            // An empty unique id matches no controller and gives 0.
            Assert.Equal(0, _presenter.GetControllerWithMatchingUniqueId(""));
            var reset = TestDatabase.Repository<Controller>().Get(controller.Id);
            // Both fields are read back from the database and compared together, so a mismatch
            // shows both values.
            Assert.Equal(new object[] { 0, uniqueId }, new object[] { reset.MappedDeviceInstance, reset.UniqueId });
        }
    }
}
