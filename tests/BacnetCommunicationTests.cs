/*
 * Runs the program's BACnet request paths end to end against simulated controllers, using the
 * container that TestProgram sets up. The Network fixture starts discovery once and waits until
 * two controllers answer, so each test can send reads, writes and file downloads straight away.
 * The handlers answer through callbacks. Answer collects the properties those callbacks bring into
 * a BlockingCollection and waits for them, and the download tests take their result from a
 * collection the same way. The tests share devices and container state, such as each device's
 * ReadPropertyMultiple flag and the values written, and the assembly setting runs them one at a
 * time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.Android;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Init;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.ICS.App;
using Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The BACnet jobs through the handlers and 002's framework as BacnetInitializer wires them, down to
    /// the stack stand-in and the controllers of BacnetDevices.txt.
    /// </summary>
    public class BacnetCommunicationTests : IClassFixture<BacnetCommunicationTests.Network>
    {
        private const uint PlantController = 3001;

        private const uint VavController = 3002;

        /// <summary>
        /// An instance no simulated device answers for: it must never appear among the I-Am
        /// senders, and reads sent to it get no reply.
        /// </summary>
        private const uint AbsentController = 3999;

        /// <summary>
        /// Used by the .frm download tests, which pass "5201" as the password on success and
        /// "wrong" on refusal.
        /// </summary>
        private const uint UnitaryController = 5201;

        /// <summary>
        /// The wait for each single answer or result; the unitary-controller downloads set their
        /// own limits instead.
        /// </summary>
        private static readonly TimeSpan Patience = TestProgram.Patience;

        /// <summary>
        /// Resolved through GetInstance, the one container of the process, so handlers created here
        /// share state with the fixture's.
        /// </summary>
        private readonly IInversionOfControlWrapper _container = InversionOfControlWrapper.GetInstance();

        /// <summary>
        /// Starts communication once, as the program does (with the handler 006 registers), and finds
        /// the controllers.
        /// </summary>
        public class Network
        {
            /// <summary>
            /// xUnit builds this once before the class's first test. If its assertion fails, every
            /// test in the class fails with it.
            /// </summary>
            public Network()
            {
                var container = TestProgram.Container;
                var discovery = container.Create<IDeviceDiscoveryBacnetHandler>();
                discovery.DiscoverAll();
                Assert.True(TestProgram.WaitFor(() => discovery.GetDiscoveredDevices().Contains(VavController) && discovery.GetDiscoveredDevices().Contains(PlantController)));
            }
        }


        /// <summary>
        /// Value stays null for reads and carries the new value for writes; PropertyId holds the
        /// enum's number.
        /// </summary>
        private static BacnetProperty Property(BacnetObjectType type, uint instance, BacnetPropertyType property, string value = null)
        {
            return new BacnetProperty { ParentBacnetObjectType = type, ParentObjectInstanceId = instance, PropertyId = (uint)property, Value = value };
        }

        /// <summary>
        /// Sends a request and gathers the properties its callbacks bring (one callback per property on
        /// ReadProperty, one for all on ReadPropertyMultiple).
        /// </summary>
        private static List<BacnetProperty> Answer(int count, Action<Action<BacnetReadWriteRequestCallBackData>> send)
        {
            // The callbacks may run on the stack's threads, so the properties go into a
            // thread-safe blocking collection rather than a plain list.
            var answered = new BlockingCollection<BacnetProperty>();
            send(x => x.BacnetProperties.ToList().ForEach(answered.Add));
            var properties = new List<BacnetProperty>();
            BacnetProperty property;
            // Each TryTake waits up to Patience, so the whole wait can reach count times Patience.
            // For example, with count 2 and only one property arriving, the second take times out,
            // the loop ends at 1 and the assertion fails. Properties beyond count are left
            // untaken.
            while (properties.Count < count && answered.TryTake(out property, Patience))
            {
                properties.Add(property);
            }

            Assert.Equal(count, properties.Count);
            return properties;
        }

        private List<BacnetProperty> Read(uint device, params BacnetProperty[] properties)
        {
            return Answer(properties.Length, x => _container.Create<IPointCheckoutBacnetHandler>().ReadPointProperties(device, properties, x));
        }

        /// <summary>
        /// After SetRpmFlag, waits until the sender's record of the device shows
        /// ReadPropertyMultiple as supported, so the next Read on it takes that path.
        /// </summary>
        private void UseReadPropertyMultiple(uint device)
        {
            _container.Create<IControllerSummaryBacnetHandler>().SetRpmFlag(device, false);
            Assert.True(TestProgram.WaitFor(() => _container.Create<IAsynchronousBacnetRequestSender>().GetDevice(device).IsReadPropertyMultipleSupported));
        }

        private static string NewFolder(string fileName, int length)
        {
            var folder = TestDatabase.NewPath();
            Directory.CreateDirectory(folder);
            // The cast wraps the index, so the bytes run 0 to 255 and start again at 0; the file
            // is exactly length bytes long.
            File.WriteAllBytes(Path.Combine(folder, fileName), Enumerable.Range(0, length).Select(x => (byte)x).ToArray());
            return folder;
        }

        [Fact]
        public void WhoIsGetsAnIamFromEachSimulatedDevice()
        {
            var discovery = _container.Create<IDeviceDiscoveryBacnetHandler>();
            var heard = new ConcurrentBag<uint>();
            EventHandler<DeviceDiscoveryResponse> onIam = (sender, e) => heard.Add(e.InstanceId);
            discovery.IamReceived += onIam;
            // Clears the handler's list first, and heard only holds I-Ams raised after the handler
            // was subscribed.
            discovery.ClearDiscoveredDevices();

            discovery.DiscoverAll();

            Assert.True(TestProgram.WaitFor(() => heard.Contains(PlantController) && heard.Contains(VavController)));
            // Unsubscribes before the negative check, so a later I-Am cannot change heard while it
            // runs.
            discovery.IamReceived -= onIam;
            Assert.DoesNotContain(AbsentController, heard);
        }

        [Fact]
        public void ReadPropertyAndReadPropertyMultipleGiveObjectNameAndPresentValue()
        {
            // The VAV controller has not been switched by UseReadPropertyMultiple, so this read
            // goes one property per callback.
            var byReadProperty = Read(VavController, Property(BacnetObjectType.AnalogInput, 1, BacnetPropertyType.ObjectName),
                Property(BacnetObjectType.AnalogInput, 1, BacnetPropertyType.PresentValue));
            UseReadPropertyMultiple(PlantController);
            var byReadPropertyMultiple = Read(PlantController, Property(BacnetObjectType.AnalogInput, 1, BacnetPropertyType.ObjectName),
                Property(BacnetObjectType.AnalogInput, 1, BacnetPropertyType.PresentValue));

            Assert.False(_container.Create<IAsynchronousBacnetRequestSender>().GetDevice(VavController).IsReadPropertyMultipleSupported);
            // Callbacks can arrive in any order. Sorting by property id puts ObjectName before
            // PresentValue.
            Assert.Equal(new[] { "SpaceTemp", "22.25" }, byReadProperty.OrderBy(x => x.PropertyId).Select(x => x.Value));
            Assert.Equal(new[] { "OutdoorAirTemp", "12.5" }, byReadPropertyMultiple.OrderBy(x => x.PropertyId).Select(x => x.Value));
        }

        [Fact]
        public void WritePropertyThenReadGivesTheNewValue()
        {
            var written = Answer(1, x => _container.Create<IPointCheckoutBacnetHandler>().WritePointProperties(VavController,
                new[] { Property(BacnetObjectType.AnalogValue, 1, BacnetPropertyType.PresentValue, "23.5") }, x));

            // A write is answered by one property in its callback, so Answer is asked for exactly
            // one.
            Assert.False(written.Single().IsError);
            Assert.Equal("23.5", Read(VavController, Property(BacnetObjectType.AnalogValue, 1, BacnetPropertyType.PresentValue)).Single().Value);
        }

        [Fact]
        public void APropertyTheDeviceLacksComesBackAsAnError()
        {
            UseReadPropertyMultiple(PlantController);

            var byReadProperty = Read(VavController, Property(BacnetObjectType.AnalogInput, 1, BacnetPropertyType.FileSize)).Single();
            var byReadPropertyMultiple = Read(PlantController, Property(BacnetObjectType.AnalogInput, 1, BacnetPropertyType.FileSize)).Single();

            // ReadProperty only flags the error. Through ReadPropertyMultiple, the error class and
            // code also come back in the property.
            Assert.True(byReadProperty.IsError);
            Assert.Equal(new uint[] { 2, 32 }, new[] { byReadPropertyMultiple.ErrorClass, byReadPropertyMultiple.ErrorCode });
        }

        [Fact]
        public void NoAnswerEndsInTheTimeoutPath()
        {
            // Adds the absent device to the non-volatile cache before reading it. The read gets no
            // reply and ends flagged as an error with no value.
            _container.Create<INonVolatilePropertiesCache>().AddDevice(AbsentController);

            var property = Read(AbsentController, Property(BacnetObjectType.Deviceobject, AbsentController, BacnetPropertyType.ObjectName)).Single();

            Assert.True(property.IsError);
            Assert.Null(property.Value);
        }

        [Fact]
        public void FirmwareDownloadCreatesTheFileObjectAndWritesTheFileIntoIt()
        {
            var folder = NewFolder("controller.bin", 3000);
            var result = new BlockingCollection<FileDownloadResult>();

            _container.Create<IBacnetFirmwareDownloader>().DownloadBinaries(folder, PlantController, result.Add, "3001", 0);

            FileDownloadResult downloaded;
            Assert.True(result.TryTake(out downloaded, Patience));
            Assert.True(downloaded.IsDownloadComplete, downloaded.ReasonForFailure);
            var files = Read(PlantController, Property(BacnetObjectType.Deviceobject, PlantController, BacnetPropertyType.ConfigurationFiles)).Single();
            // Each entry is a BACnet object identifier, and masking with 0x3FFFFF keeps its low 22
            // bits, the instance number. Single asserts the device lists exactly one file object.
            var file = files.Value.Split(';').Select(x => uint.Parse(x) & 0x3FFFFF).Single();
            var created = Read(PlantController, Property(BacnetObjectType.File, file, BacnetPropertyType.ObjectName), Property(BacnetObjectType.File, file, BacnetPropertyType.FileSize));
            // Sorted by property id, FileSize comes before ObjectName, so the size "3000" is
            // first.
            Assert.Equal(new[] { "3000", "Firmware" }, created.OrderBy(x => x.PropertyId).Select(x => x.Value));
        }

        [Fact]
        public void FirmwareDownloadToAUnitaryControllerWritesTheFrmFileIntoFile10()
        {
            var folder = NewFolder("controller.frm", 900);
            var result = new BlockingCollection<FileDownloadResult>();

            _container.Create<IBacnetFirmwareDownloader>().DownloadBinaries(folder, UnitaryController, result.Add, "5201", 0);

            FileDownloadResult downloaded;
            // Sixty seconds rather than Patience: this download gets a longer limit.
            Assert.True(result.TryTake(out downloaded, TimeSpan.FromSeconds(60)));
            Assert.True(downloaded.IsDownloadComplete, downloaded.ReasonForFailure);
            Assert.Equal("900", Read(UnitaryController, Property(BacnetObjectType.File, 10, BacnetPropertyType.FileSize)).Single().Value);
        }

        [Fact]
        public void FirmwareDownloadWithAWrongPasswordReportsTheRefusedRestart()
        {
            var result = new BlockingCollection<FileDownloadResult>();

            _container.Create<IBacnetFirmwareDownloader>().DownloadBinaries(NewFolder("controller.frm", 900), UnitaryController, result.Add, "wrong", 0);

            FileDownloadResult refused;
            Assert.True(result.TryTake(out refused, TimeSpan.FromSeconds(30)));
            Assert.False(refused.IsDownloadComplete);
            // The refusal comes back in the result's BacnetProperty as an error class and code,
            // not as a missing result.
            Assert.Equal(new uint[] { 4, 26 }, new[] { refused.BacnetProperty.ErrorClass, refused.BacnetProperty.ErrorCode });
        }

        /// <summary>
        /// The stack, sending all else, refuses to send file writes (a negative request id).
        /// </summary>
        public class StackRefusingFileWrites : DispatchProxy
        {
            /// <summary>
            /// Must be set before the proxy is used; every call except SendFileWriteRequest is
            /// forwarded to it.
            /// </summary>
            public IBacnetStackWrapper Stack;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                // Forwards each other call by reflection with the same arguments and returns its
                // result.
                return method.Name == nameof(IBacnetStackWrapper.SendFileWriteRequest) ? -1 : method.Invoke(Stack, args);
            }
        }

        [Fact]
        public void AFileWriteTheStackDoesNotSendEndsTheDownloadInFailure()
        {
            var stack = DispatchProxy.Create<IBacnetStackWrapper, StackRefusingFileWrites>();
            ((StackRefusingFileWrites)(object)stack).Stack = _container.Create<IBacnetStackWrapper>();
            // Built by hand so the proxy can stand in for the stack; every other dependency comes
            // from the container.
            var downloader = new BacnetFileDownloader(stack, _container.Create<IBacnetEventBroker>(), _container.Create<IReadPropertyResponseDecodeCoordinatorFactory>(),
                _container.Create<IBacnetPropertyDataFormater>(), _container.Create<IAsynchronousBacnetRequestSender>(), _container.Create<IApplicationDownloadProgressEventBroker>());
            var result = new BlockingCollection<FileDownloadResult>();

            downloader.DownloadFile(new DownloadFileData { DeviceInstance = VavController, FileInstance = 1, FileType = "app",
                FilePath = Path.Combine(NewFolder("application.app", 1000), "application.app"), FileWriteDelay = new FileWriteDelay(0) }, result.Add, 440);

            FileDownloadResult failed;
            Assert.True(result.TryTake(out failed, Patience));
            // The failure has to arrive as a result within Patience; a download that hung instead
            // would fail the TryTake assertion.
            Assert.False(failed.IsDownloadComplete);
        }

        [Fact]
        public void ApplicationDownloadWritesTheFileAndReportsProgress()
        {
            var folder = NewFolder("application.app", 1000);
            var progress = new ConcurrentBag<FileProgressData>();
            var result = new BlockingCollection<FileDownloadResult>();

            _container.Create<IApplicationDownloaderBacnetHandler>().Download(VavController, folder, "", progress.Add, result.Add);

            FileDownloadResult downloaded;
            Assert.True(result.TryTake(out downloaded, Patience));
            Assert.True(downloaded.IsDownloadComplete, downloaded.ReasonForFailure);
            // At least one progress report must reach 100 percent, not just the final result.
            Assert.Contains(progress, x => x.PercentageDownloaded == 100);
            // The file object the application went into must report exactly the 1000 bytes
            // written.
            Assert.Equal("1000", Read(VavController, Property(BacnetObjectType.File, 1, BacnetPropertyType.FileSize)).Single().Value);
        }
    }
}
