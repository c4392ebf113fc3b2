/*
 * Builds one shared set of binary and multistate points in the test database, then drives their
 * checkout and event-enrollment presenters and checks what they read from, and write to, the
 * discovered controllers. BinaryMultistatePoints is created once for the test class through
 * IClassFixture. It inserts a project, two controllers, a plant and seven points, then starts
 * discovery and blocks until both devices are known, so any test can open a point online at once.
 * Each test gets a new presenter from the container and fills it for a point id. Reads complete
 * asynchronously, so the view model is polled with TestProgram.WaitFor, and writes are checked by
 * reopening the point in a fresh presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The points of the binary and multistate checkout tests: data points of controllers 3301 (ReadPropertyMultiple)
    /// and 3302 (ReadProperty) of BacnetDevices.txt, discovered.
    /// </summary>
    public class BinaryMultistatePoints
    {
        public BinaryMultistatePoints()
        {
            // The container must already be set up, because every insert and the discovery below
            // resolve their services from it.
            Assert.NotNull(TestProgram.Container);
            var project = new Project("Binary and multistate checkout tests", "points of controllers 3301 and 3302", Guid.NewGuid().ToString());
            // The code after this relies on Insert assigning project.Id, which every later row
            // uses as its project reference.
            TestDatabase.Repository<Project>().Insert(project, false);
            // The controller with instance 3301 holds the plant and the BI, BO, MI and MO points;
            // 3302 holds the BV and MV points.
            var rpm = AddController(project.Id, 3301);
            var rp = AddController(project.Id, 3302);
            var plant = new Plant { Guid = Guid.NewGuid().ToString(), ProjectId = project.Id, PlantName = "PUMPS", ControllerId = rpm };
            TestDatabase.Repository<Plant>().Insert(plant, false);
            // Polarity 1 is what the BI opening test expects to be shown as "Reverse".
            Bi = AddPoint(project.Id, rpm, plant.Id, "PumpStatus", DbPointType.BI, id => new BinaryInput { DataPointId = id, TerminalAddress = "DI3", Polarity = 1 });
            // This point has the same controller and type as Bi but instance 2, so it reaches a
            // different object on the device; its test expects neither event enrollment to be
            // filled.
            OtherLinkBi = AddPoint(project.Id, rpm, plant.Id, "PumpAlarm", DbPointType.BI, id => new BinaryInput { DataPointId = id }, 2);
            Bo = AddPoint(project.Id, rpm, plant.Id, "PumpCommand", DbPointType.BO, id => new BinaryOutput { DataPointId = id, TerminalAddress = "DO3" });
            // The MI and MO points also store their details in MultiStateValue rows, differing
            // only in NoOfStates.
            Mi = AddPoint(project.Id, rpm, plant.Id, "FilterState", DbPointType.MI, id => new MultiStateValue { DataPointId = id, NoOfStates = 3 });
            Mo = AddPoint(project.Id, rpm, plant.Id, "DamperMode", DbPointType.MO, id => new MultiStateValue { DataPointId = id, NoOfStates = 2 });
            Bv = AddPoint(project.Id, rp, plant.Id, "NightMode", DbPointType.BV, id => new BinaryValue { DataPointId = id });
            Mv = AddPoint(project.Id, rp, plant.Id, "SupplyMode", DbPointType.MV, id => new MultiStateValue { DataPointId = id, NoOfStates = 3 });
            var sender = TestProgram.Container.Create<IAsynchronousBacnetRequestSender>();
            // Discovery runs asynchronously, so the wait below polls until the request sender
            // knows both device instances, and the fixture fails if the wait gives up.
            TestProgram.Container.Create<IControllerSummaryCoordinator>().DiscoverRange(3301, 3302);
            Assert.True(TestProgram.WaitFor(() => sender.GetDevice(3301) != null && sender.GetDevice(3302) != null));
        }

        public int Bi { get; }

        public int OtherLinkBi { get; }

        public int Bo { get; }

        public int Bv { get; }

        public int Mi { get; }

        public int Mo { get; }

        public int Mv { get; }

        /// <summary>
        /// Inserts a controller at the loopback address with the given device instance and returns
        /// the id the insert assigned.
        /// </summary>
        private static int AddController(int projectId, int instance)
        {
            var controller = new Controller
            {
                Guid = Guid.NewGuid().ToString(), ProjectId = projectId, ControllerName = "CHECKOUT-" + instance, ControllerTypeId = 2,
                InstanceNumber = instance, UniqueId = string.Empty, IpAddress = "127.0.0.1"
            };
            TestDatabase.Repository<Controller>().Insert(controller, false);
            return controller.Id;
        }

        /// <summary>
        /// Inserts the generic DataPoint row first, then the type-specific row built by row from
        /// the new point id, because that row needs the id the first insert assigns. The instance
        /// defaults to 1, so points of different types on one controller share instance 1 and are
        /// told apart by their type.
        /// </summary>
        private static int AddPoint<T>(int projectId, int controllerId, int plantId, string name, DbPointType type, Func<int, T> row, int instance = 1) where T : BaseEntity, new()
        {
            var point = new DataPoint
            {
                Guid = Guid.NewGuid().ToString(), ProjectId = projectId, DataPointName = name, InstanceId = instance, PointTypeId = (int) type,
                PlantId = plantId, ControllerId = controllerId, IsVisible = 1, StateText = string.Empty
            };
            TestDatabase.Repository<DataPoint>().Insert(point, false);
            TestDatabase.Repository<T>().Insert(row(point.Id), false);

            return point.Id;
        }
    }

    /// <summary>
    /// The checkout jobs of binary (BI, BO, BV) and multistate (MI, MO, MV) points and the event enrollments of a
    /// point, through their presenters over the stand-in controllers 3301 and 3302.
    /// </summary>
    public class BinaryMultistateCheckoutTests : IClassFixture<BinaryMultistatePoints>
    {
        /// <summary>
        /// This is the BACnet object type of an event enrollment. A BACnet object identifier keeps
        /// the type in the top 10 bits and the instance in the low 22 bits, so EventEnrollment
        /// &lt;&lt; 22 | 1 is 9 × 4194304 + 1 = 37748737. The shift binds tighter than |, so no
        /// parentheses are needed.
        /// </summary>
        private const uint EventEnrollment = 9;

        private readonly BinaryMultistatePoints _points;

        public BinaryMultistateCheckoutTests(BinaryMultistatePoints points)
        {
            _points = points;
        }

        /// <summary>
        /// Creates a new presenter and loads the point into it. With online false the point is
        /// filled without reading the controller, which is why the BV test finds an empty priority
        /// array until Refresh.
        /// </summary>
        private static IPointCheckoutPresenter<T> Open<T>(int pointId, bool online = true) where T : PointCheckoutBase
        {
            var presenter = TestProgram.Container.Create<IPointCheckoutPresenter<T>>();
            presenter.FillPointCheckoutProperties(pointId, CheckoutType.Point, online);
            return presenter;
        }

        /// <summary>
        /// Subscribes to the update results before sending, so a result raised during the call is
        /// not lost, then sends one property change for the presenter's loaded point. The list is
        /// returned while still open to later results, which is why most callers poll it with
        /// WaitFor; the handler stays attached for the presenter's lifetime.
        /// </summary>
        private static List<WriteResult> Write<T>(IPointCheckoutPresenter<T> presenter, string name, object value) where T : PointCheckoutBase
        {
            var results = new List<WriteResult>();
            presenter.OnUpdateResultReceived += (sender, e) => results.Add(e.Value);
            presenter.UpdatePointCheckoutProperties(new ParameterDataForUpdate
            {
                PointId = presenter.PointCheckoutViewModel.PointId,
                ListOfUpdatedData = new List<UpdatedData> { new UpdatedData { PropertyName = name, Value = value } }
            }, true);
            return results;
        }

        /// <summary>
        /// Opens one event enrollment of a point by its full object identifier and returns the view
        /// model that the asynchronous reads fill.
        /// </summary>
        private static T Enrollment<T>(int pointId, uint instance, bool online = true) where T : EventEnrollmentBase
        {
            var presenter = TestProgram.Container.Create<IEventEnrollmentPresenter<T>>();
            presenter.FillPointCheckoutProperties(pointId, CheckoutType.Point, online, EventEnrollment << 22 | instance);
            return presenter.PointCheckoutViewModel;
        }

        [Fact]
        public void OpeningABinaryInputShowsItsPolarityTextsEventEnrollmentsAndModeFromOutOfService()
        {
            // Each WaitFor below polls until its whole group of values has come in from the
            // controller, or gives up and fails the assertion.
            var vm = Open<BiPointCheckoutViewModel>(_points.Bi).PointCheckoutViewModel;

            Assert.Equal("DI3", vm.TerminalAddress);
            Assert.True(TestProgram.WaitFor(() => vm.ActiveText == "Running" && vm.InActiveText == "Stopped" && vm.PresentValue == "1"));
            Assert.True(TestProgram.WaitFor(() => vm.Polarity == "Reverse" && vm.Mode == "Manual"));
            Assert.True(TestProgram.WaitFor(() => vm.ElapsedTimeEE == 1 && vm.ChangeOfStateCountEE == 1));
            // The view model keeps full object identifiers as int. 37748737 and 37748738 are
            // enrollment instances 1 and 2, and both fit in an int.
            Assert.Equal(new[] { (int)(EventEnrollment << 22 | 1), (int)(EventEnrollment << 22 | 2) }, new[] { vm.ElapsedTimeEEObjectId, vm.ChangeOfStateCountEEObjectId });
        }

        [Fact]
        public void AnEnrollmentLinkWatchingAnotherPropertyLeavesBothEnrollmentsUnset()
        {
            var presenter = Open<BiPointCheckoutViewModel>(_points.OtherLinkBi);
            var received = 0;
            presenter.OnPropertiesReceived += (sender, e) => received++;

            // At least one properties event together with Mode "Auto" marks the read as done
            // before the enrollments are checked; 0 means unset.
            Assert.True(TestProgram.WaitFor(() => received > 0 && presenter.PointCheckoutViewModel.Mode == "Auto"));
            Assert.Equal(new[] { 0, 0 }, new[] { presenter.PointCheckoutViewModel.ElapsedTimeEE, presenter.PointCheckoutViewModel.ChangeOfStateCountEE });
        }

        [Fact]
        public void AMultistatePointOpenedAsAnotherMultistateTypeIsNotFound()
        {
            // An MV point loaded into an MI presenter is not matched and PointId stays 0, while
            // the MV presenter finds it. Both are opened offline because only the database lookup
            // matters here.
            Assert.Equal(0, Open<MiPointCheckoutViewModel>(_points.Mv, false).PointCheckoutViewModel.PointId);
            Assert.Equal(_points.Mv, Open<MvPointCheckoutViewModel>(_points.Mv, false).PointCheckoutViewModel.PointId);
        }

        [Fact]
        public void ABinaryOutputIsSwitchedAndReadBack()
        {
            var presenter = Open<BoPointCheckoutViewModel>(_points.Bo);
            // Waits for the priority array and the mode before writing, so the presenter has read
            // its state; the mode "Auto" seen here is expected to become "Manual" after the write.
            Assert.True(TestProgram.WaitFor(() => presenter.PointCheckoutViewModel.PriorityArray.Length > 0 && presenter.PointCheckoutViewModel.Mode == "Auto"));
            Assert.True(TestProgram.WaitFor(() => presenter.PointCheckoutViewModel.MinOnTime == "30" && presenter.PointCheckoutViewModel.MinOffTime == "60"));

            var results = Write(presenter, "PresentValue", "1");

            Assert.True(TestProgram.WaitFor(() => results.Any(x => x.WriteStatusData == WriteStatus.Success)));
            // A new presenter reads the output from the device again, so the checks see the
            // controller's value rather than the first view model's state. The ending ";1" means
            // the 16th priority slot now holds 1.
            var vm = Open<BoPointCheckoutViewModel>(_points.Bo).PointCheckoutViewModel;
            Assert.True(TestProgram.WaitFor(() => vm.PresentValue == "1" && vm.PriorityArray.EndsWith(";1") && vm.Mode == "Manual"));
        }

        [Fact]
        public void RefreshOverReadPropertyReadsABinaryValuesDynamicProperties()
        {
            var presenter = Open<BvPointCheckoutViewModel>(_points.Bv, false);
            var vm = presenter.PointCheckoutViewModel;
            // Opened offline, so nothing has been read yet and the priority array is still empty.
            Assert.Equal(string.Empty, vm.PriorityArray);

            presenter.Refresh();
            // Over ReadProperty, the refresh fills all 16 priority slots, here each "NULL", joined
            // by semicolons.
            Assert.True(TestProgram.WaitFor(() => vm.EventState == "Normal" && vm.PriorityArray == string.Join(";", Enumerable.Repeat("NULL", 16))));
            // Clear empties the values that were read, which is checked through ActiveText.
            presenter.Clear();

            Assert.Equal(string.Empty, vm.ActiveText);
        }

        [Fact]
        public void AMultistateValueOverReadPropertyShowsItsStateTextAndCommandedPriorityArray()
        {
            var vm = Open<MvPointCheckoutViewModel>(_points.Mv).PointCheckoutViewModel;

            Assert.True(TestProgram.WaitFor(() => vm.StateText == "Off;Heat;Cool" && vm.PresentValue == "2"));
            // "3;" followed by 15 NULLs means that only priority slot 1 holds a command, state 3.
            Assert.True(TestProgram.WaitFor(() => vm.PriorityArray == "3;" + string.Join(";", Enumerable.Repeat("NULL", 15))));
            Assert.Equal("3", vm.NumberOfStates);
        }

        [Fact]
        public void AMultistateOutputIsWrittenAndReadBack()
        {
            var presenter = Open<MoPointCheckoutViewModel>(_points.Mo);
            Assert.True(TestProgram.WaitFor(() => presenter.PointCheckoutViewModel.StateText == "Closed;Open"));

            var results = Write(presenter, "PresentValue", "2");

            Assert.True(TestProgram.WaitFor(() => results.Any(x => x.WriteStatusData == WriteStatus.Success)));
            var vm = Open<MoPointCheckoutViewModel>(_points.Mo).PointCheckoutViewModel;
            // The ending ";2" means the written state 2 sits in the 16th priority slot after the
            // device is read again.
            Assert.True(TestProgram.WaitFor(() => vm.PresentValue == "2" && vm.PriorityArray.EndsWith(";2")));
        }

        [Fact]
        public void AMultistateInputsResultIsRecordedWithItsStateInTheHistory()
        {
            var presenter = Open<MiPointCheckoutViewModel>(_points.Mi);
            Assert.True(TestProgram.WaitFor(() => presenter.PointCheckoutViewModel.StateText == "Clean;Dirty;Blocked" && presenter.PointCheckoutViewModel.PresentValue == "3"));
            // The record keeps the value just read (3) and its state text, so the history can be
            // compared after reopening.
            var record = new PointTestRecord
            {
                CheckoutStatusValue = PointCheckoutStatus.Failed, CheckoutType = CheckoutType.Point, Comment = "filter blocked",
                PresentValue = presenter.PointCheckoutViewModel.PresentValue, StateText = "Blocked"
            };

            // This is asserted without WaitFor, so the history write must report success before
            // UpdatePointCheckoutProperties returns.
            Assert.Contains(Write(presenter, "PointTestHistory", record), x => x.WriteStatusData == WriteStatus.Success);
            Assert.True(presenter.SetCheckoutStatus(PointCheckoutStatus.Failed, false));

            // Reopened offline, so the status, the type name and the history come from the
            // database; this shows that both the status and the record were stored.
            var reopened = Open<MiPointCheckoutViewModel>(_points.Mi, false).PointCheckoutViewModel;
            Assert.Equal(new[] { "Failed", "Multistate Input" }, new[] { reopened.CheckoutStatus, reopened.Type });
            Assert.Equal(new[] { "3", "Blocked", "filter blocked" }, new[] { reopened.PointTestHistory[0].PresentValue, reopened.PointTestHistory[0].StateText, reopened.PointTestHistory[0].Comment });
        }

        [Fact]
        public void AnElapsedTimeEnrollmentShowsItsUnsignedRangeParametersAndTransitions()
        {
            var vm = Enrollment<ElapsedTimeEEViewModel>(_points.Bi, 1);

            Assert.True(TestProgram.WaitFor(() => vm.EventType == "Unsigned Range" && vm.Name == "PumpRunTime"));
            Assert.True(TestProgram.WaitFor(() => vm.HighLimit == "3600"));
            // These are compared without waiting once HighLimit has arrived, so they are expected
            // to be set by then.
            Assert.Equal(new[] { "10", "0", "Pump runs too long", "3" }, new[] { vm.TimeDelay, vm.LowLimit, vm.Description, vm.NotificationClass });
            Assert.Equal(new[] { true, false, true }, new[] { vm.TransitionEvents.ToOffNormal, vm.TransitionEvents.ToFault, vm.TransitionEvents.ToNormal });
            Assert.Equal(NotifyType.Alarm, vm.NotifyType);
        }

        [Fact]
        public void AnOutOfRangeEnrollmentShowsItsLimits()
        {
            var vm = Enrollment<EventEnrollmentViewModel>(_points.Bi, 2);

            Assert.True(TestProgram.WaitFor(() => vm.EventType == "Out Of Range" && vm.HighLimit == "30"));
            Assert.Equal(new[] { "30", "15" }, new[] { vm.TimeDelay, vm.LowLimit });
            Assert.Equal(new[] { false, true, true }, new[] { vm.TransitionEvents.ToOffNormal, vm.TransitionEvents.ToFault, vm.TransitionEvents.ToNormal });
        }

        [Fact]
        public void AnEnrollmentOverReadPropertyShowsItsParameters()
        {
            var point = Open<BvPointCheckoutViewModel>(_points.Bv).PointCheckoutViewModel;
            Assert.True(TestProgram.WaitFor(() => point.ElapsedTimeEE == 1));

            // The cast applies before the mask, so the 22-bit mask keeps only the instance:
            // 37748737 & 0x3FFFFF is 1.
            var vm = Enrollment<ElapsedTimeEEViewModel>(_points.Bv, (uint)point.ElapsedTimeEEObjectId & 0x3FFFFF);

            Assert.True(TestProgram.WaitFor(() => vm.EventType == "Unsigned Range" && vm.HighLimit == "3600" && vm.Name == "NightRunTime"));
        }

        [Fact]
        public void AnEnrollmentTheControllerLacksReportsTheReadError()
        {
            var presenter = TestProgram.Container.Create<IEventEnrollmentPresenter<EventEnrollmentViewModel>>();
            ErrorDetails error = null;
            // The as cast gives null for any other argument type, so only an ErrorDetails payload
            // gives error a value.
            presenter.OnPropertiesReceived += (sender, e) => error = (e as Interfaces.Common.Util.EventArgs<ErrorDetails>)?.Value;

            // The controller has no enrollment with instance 42, so the read is expected to report
            // an error instead of properties.
            presenter.FillPointCheckoutProperties(_points.Bi, CheckoutType.Point, true, EventEnrollment << 22 | 42);

            Assert.True(TestProgram.WaitFor(() => error != null));
            Assert.Equal(new uint[] { 1, 31 }, new[] { error.ErrorClass, error.ErrorCode });
        }

        [Fact]
        public void AnEnrollmentOfAnOfflineControllerReadsNothing()
        {
            var presenter = TestProgram.Container.Create<IEventEnrollmentPresenter<ChangeOfStateCountEEViewModel>>();
            var received = false;
            presenter.OnPropertiesReceived += (sender, e) => received = true;

            // Filled offline, so no read is sent. There is no completion to wait for, so a fixed
            // 200 ms pause gives any event time to arrive before checking that none was raised.
            presenter.FillPointCheckoutProperties(_points.Bi, CheckoutType.Point, false, EventEnrollment << 22 | 1);
            System.Threading.Thread.Sleep(200);

            Assert.False(received);
            // The requested object identifier is still stored in the view model even though
            // nothing was read.
            Assert.Equal(EventEnrollment << 22 | 1, presenter.PointCheckoutViewModel.ObjectId);
        }
    }
}
