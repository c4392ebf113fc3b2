/*
 * A class fixture builds a project with one controller at instance 3201, a plant, and four points
 * (AI, AO, AV, accumulator), each with a row in its type table, plus one point checkout reason. It
 * then discovers the device and waits until the BACnet sender knows it. The tests open point
 * checkout presenters for these points, online or offline, and read their view models. They write
 * properties through UpdatePointCheckoutProperties and collect the results from
 * OnUpdateResultReceived. They also drive the shell's checkout commands and read what the shell
 * prints. The fixture's rows are shared by every test in the class, so results recorded by one
 * test stay in the database for the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.ICS.App;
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
    /// The points of the checkout tests: data points of controller 3201 (BacnetDevices.txt), discovered.
    /// </summary>
    public class CheckoutPoints
    {
        /// <summary>
        /// xUnit builds this fixture once for the test class. The rows are inserted so that each
        /// key a row refers to (project, controller, plant, point) exists before that row.
        /// </summary>
        public CheckoutPoints()
        {
            var container = TestProgram.Container;
            var project = new Project("Checkout tests", "points of controller 3201", Guid.NewGuid().ToString());
            TestDatabase.Repository<Project>().Insert(project, false);
            // ProjectId is static and read by AddPoint, so it must be assigned before any point is
            // added.
            ProjectId = project.Id;
            var controller = new Controller
            {
                Guid = Guid.NewGuid().ToString(), ProjectId = ProjectId, ControllerName = "CHECKOUT-3201", ControllerTypeId = 135,
                InstanceNumber = 3201, UniqueId = string.Empty, IpAddress = "127.0.0.1"
            };
            TestDatabase.Repository<Controller>().Insert(controller, false);
            var plant = new Plant { Guid = Guid.NewGuid().ToString(), ProjectId = ProjectId, PlantName = "AHU-T", ControllerId = controller.Id };
            TestDatabase.Repository<Plant>().Insert(plant, false);
            PlantId = plant.Id;
            // Each lambda receives the new point's generated id and builds that point's type-table
            // row. These values (terminal address, high limit 50, record test value 24.1, sensor
            // offset 0.7, and so on) are the ones the tests later expect to read back.
            Ai = AddPoint(controller.Id, plant.Id, "ZoneTemp", DbPointType.AI, id => new AnalogInput { DataPointId = id, ProjectId = ProjectId, TerminalAddress = "UI1", HighLimit = 50, RecordTestValue = 24.1f, SensorOffset = 0.7f });
            Ao = AddPoint(controller.Id, plant.Id, "Valve", DbPointType.AO, id => new AnalogOutput { DataPointId = id, ProjectId = ProjectId, TerminalAddress = "AO1", RelinquishDefault = 0 });
            Av = AddPoint(controller.Id, plant.Id, "Setpoint", DbPointType.AV, id => new AnalogValue { DataPointId = id, ProjectId = ProjectId, CovIncrement = 0.25f });
            Acc = AddPoint(controller.Id, plant.Id, "Energy", DbPointType.ACC, id => new Accumulator { DataPointId = id, ProjectId = ProjectId, TechnicalAddress = "DI3", Scale = 2 });
            Reason = new CheckoutReasons { Guid = Guid.NewGuid().ToString(), ProjectId = ProjectId, ReasonDescription = "Sensor reads high", CheckoutType = (int) CheckoutType.Point };
            TestDatabase.Repository<CheckoutReasons>().Insert(Reason, false);
            // Discovery covers only the range 3201 to 3201. WaitFor polls until the BACnet sender
            // returns the device, and only then is SetRpmFlag called for the controller's type.
            container.Create<IControllerSummaryCoordinator>().DiscoverRange(3201, 3201);
            Assert.True(TestProgram.WaitFor(() => container.Create<IAsynchronousBacnetRequestSender>().GetDevice(3201) != null));
            container.Create<IControllerSummaryCoordinator>().SetRpmFlag(controller.ControllerTypeId, 3201);
        }

        /// <summary>
        /// Static so that the static AddPoint can stamp rows with it. Each new fixture overwrites
        /// it.
        /// </summary>
        public static int ProjectId { get; private set; }

        public int PlantId { get; }

        public int Ai { get; }

        public int Ao { get; }

        public int Av { get; }

        public int Acc { get; }

        public CheckoutReasons Reason { get; }

        /// <summary>
        /// Inserts the DataPoint first so that its generated Id exists, then builds the
        /// type-specific row from that Id through the row factory and inserts it. It returns the
        /// point id that the tests open presenters with.
        /// </summary>
        private static int AddPoint<T>(int controllerId, int plantId, string name, DbPointType type, Func<int, T> row) where T : BaseEntity, new()
        {
            var point = new DataPoint
            {
                Guid = Guid.NewGuid().ToString(), ProjectId = ProjectId, DataPointName = name, InstanceId = 1, PointTypeId = (int) type,
                PlantId = plantId, ControllerId = controllerId, EngineeringUnit = "degC", IsVisible = 1
            };
            TestDatabase.Repository<DataPoint>().Insert(point, false);
            TestDatabase.Repository<T>().Insert(row(point.Id), false);
            return point.Id;
        }
    }

    /// <summary>
    /// The point checkout screens' jobs through their presenters, over the test database and controller 3201.
    /// </summary>
    public class PointCheckoutTests : IClassFixture<CheckoutPoints>
    {
        private readonly CheckoutPoints _points;

        public PointCheckoutTests(CheckoutPoints points)
        {
            _points = points;
        }

        /// <summary>
        /// Resolves a presenter from the container and fills it for the given point. The online
        /// flag says whether the controller is treated as reachable, and the checkout type defaults
        /// to Point.
        /// </summary>
        private static IPointCheckoutPresenter<T> Open<T>(int pointId, bool online, CheckoutType checkoutType = CheckoutType.Point) where T : PointCheckoutBase
        {
            var presenter = TestProgram.Container.Create<IPointCheckoutPresenter<T>>();
            presenter.FillPointCheckoutProperties(pointId, checkoutType, online);
            return presenter;
        }

        /// <summary>
        /// Subscribes before updating so that no result raised during the call is missed. The list
        /// keeps filling as results arrive asynchronously, which is why callers poll it with
        /// WaitFor instead of reading it once.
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
        /// Builds a new shell that writes to a StringWriter, registers the checkout commands on it,
        /// runs one command line and returns everything it printed, so tests can search the text
        /// for messages.
        /// </summary>
        private static string Run(string line)
        {
            var output = new StringWriter();
            var shell = new Shell(output);
            CheckoutCommands.Add(shell, TestProgram.Container, output);
            shell.Execute(line);
            return output.ToString();
        }

        [Fact]
        public void OpeningAnOnlineAiPointShowsDatabaseAndLiveValuesAndNoMode()
        {
            var vm = Open<AiPointCheckoutViewModel>(_points.Ai, true).PointCheckoutViewModel;

            Assert.Equal("ZoneTemp", vm.PointName);
            Assert.Equal("UI1", vm.TerminalAddress);
            Assert.Equal(new object[] { "AHU-T", _points.PlantId }, new object[] { vm.PlantName, vm.PlantId });
            // The wait ends once a nonzero present value has been read for the online point.
            Assert.True(TestProgram.WaitFor(() => vm.PresentValue != 0));
            Assert.True(TestProgram.WaitFor(() => vm.EventState == "Normal"));
            // The pause gives any late update time to arrive before the test checks that the AI
            // shows no mode.
            System.Threading.Thread.Sleep(200);
            Assert.True(string.IsNullOrEmpty(vm.Mode));
        }

        [Fact]
        public void TheStartsResultKeepsThePagesRecordedValueAndOffset()
        {
            // Records unable-to-test through the shell command. The new history entry must carry
            // the record test value 24.1 and sensor offset 0.7 that are stored in the point's
            // AnalogInput row.
            Run($"result ai {_points.Ai} unable");

            var last = Open<AiPointCheckoutViewModel>(_points.Ai, false).PointCheckoutViewModel.PointTestHistory.First();
            Assert.Equal(new[] { "24.1", "0.7" }, new[] { last.RecordTestValue, last.SensorOffset });
        }

        [Fact]
        public void TheStartsWriteRefusesAPropertyThePageDoesNotLetEdit()
        {
            // Both a database-only property and a device property are refused with a message, and
            // the point's name in the database must remain ZoneTemp.
            Assert.Contains("PointName is not an editable property", Run($"write ai {_points.Ai} PointName Renamed"));
            Assert.Contains("EventState is not an editable property", Run($"write ai {_points.Ai} EventState 2"));
            Assert.Equal("ZoneTemp", TestDatabase.Repository<DataPoint>().Get(_points.Ai).DataPointName);
        }

        [Fact]
        public void AWriteTheDeviceRefusesReportsFailureAndLeavesTheDatabaseValue()
        {
            var presenter = Open<AiPointCheckoutViewModel>(_points.Ai, true);

            // Writes a new HighLimit to the online point. The test waits for a Failed result, then
            // checks that the AnalogInput row still holds the fixture's 50, so a failed write does
            // not reach the database.
            var results = Write(presenter, "HighLimit", 80f);

            Assert.True(TestProgram.WaitFor(() => results.Any(x => x.WriteStatusData == WriteStatus.Failed)));
            Assert.Equal(50f, TestDatabase.Repository<AnalogInput>().Get(_points.Ai).HighLimit);
        }

        [Fact]
        public void AWrittenPresentValueIsReadBackFromTheDevice()
        {
            var presenter = Open<AiPointCheckoutViewModel>(_points.Ai, true);
            var vm = presenter.PointCheckoutViewModel;
            Assert.True(TestProgram.WaitFor(() => vm.PresentValue != 0));

            // The value is passed as text. A separately opened presenter must later show 23.75,
            // which shows the write reached the device and not only this view model.
            var results = Write(presenter, "PresentValue", "23.75");

            Assert.True(TestProgram.WaitFor(() => results.Any(x => x.WriteStatusData == WriteStatus.Success)));
            var reopened = Open<AiPointCheckoutViewModel>(_points.Ai, true).PointCheckoutViewModel;
            Assert.True(TestProgram.WaitFor(() => reopened.PresentValue == 23.75f));
        }

        [Fact]
        public void ARecordedResultWithAReasonAppearsInThePointsHistoryWhenOpenedAgain()
        {
            var presenter = Open<AiPointCheckoutViewModel>(_points.Ai, false);
            // A Failed record with one reason that refers to the fixture's reason row by id.
            // Reopening the point should resolve that id to the reason's description.
            var record = new PointTestRecord
            {
                CheckoutStatusValue = PointCheckoutStatus.Failed, CheckoutType = CheckoutType.Point, Comment = "reads 3 K high",
                CheckoutReasons = new List<PointCheckoutReasons> { new PointCheckoutReasons { ReasonId = _points.Reason.Id } }
            };

            Assert.Contains(Write(presenter, "PointTestHistory", record), x => x.WriteStatusData == WriteStatus.Success);
            // The second argument is false here, and the point status becomes Failed. The wiring
            // test below passes true and changes the wiring status instead.
            Assert.True(presenter.SetCheckoutStatus(PointCheckoutStatus.Failed, false));

            var reopened = Open<AiPointCheckoutViewModel>(_points.Ai, false);
            var last = reopened.PointCheckoutViewModel.PointTestHistory.First();
            Assert.Equal("reads 3 K high", last.Comment);
            Assert.Equal("Sensor reads high", Assert.Single(last.CheckoutReasons).ReasonDescription);
            Assert.Equal("Failed", reopened.PointCheckoutViewModel.CheckoutStatus);
            // RetrievePointCheckoutInfo must report the same comment as the first history entry.
            Assert.Equal("reads 3 K high", reopened.RetrievePointCheckoutInfo(_points.Ai, CheckoutType.Point).Comment);
        }

        [Fact]
        public void AResultRecordedForWiringDoesNotChangeThePointResult()
        {
            // Each Open creates its own presenter, so the status is captured from a fresh one and
            // compared after the wiring result is set through another.
            var before = Open<AiPointCheckoutViewModel>(_points.Ai, false).PointCheckoutViewModel.CheckoutStatus;

            Assert.True(Open<AiPointCheckoutViewModel>(_points.Ai, false).SetCheckoutStatus(PointCheckoutStatus.UnableToTest, true));

            var vm = Open<AiPointCheckoutViewModel>(_points.Ai, false).PointCheckoutViewModel;
            Assert.Equal("Unable To Test", vm.WiringCheckoutStatus);
            Assert.Equal(before, vm.CheckoutStatus);
        }

        [Fact]
        public void RefreshReadsTheDynamicPropertiesUntilCleared()
        {
            var presenter = Open<AiPointCheckoutViewModel>(_points.Ai, false);
            var received = 0;
            // Counts OnPropertiesReceived events. After Clear, the count is captured and must not
            // grow during a 300 ms pause.
            presenter.OnPropertiesReceived += (sender, e) => received++;

            presenter.Refresh();
            Assert.True(TestProgram.WaitFor(() => received > 0));
            presenter.Clear();
            var after = received;
            System.Threading.Thread.Sleep(300);

            Assert.Equal(after, received);
        }

        [Fact]
        public void AValueWrittenToAnAoPointIsReadBackFromTheDevice()
        {
            var presenter = Open<AoPointCheckoutViewModel>(_points.Ao, true);
            Assert.Equal("AO1", presenter.PointCheckoutViewModel.TerminalAddress);
            // The result of this wait is not asserted. The Equal that follows reports the actual
            // value if the wait ran out.
            TestProgram.WaitFor(() => presenter.PointCheckoutViewModel.PresentValue == "35");
            Assert.Equal("35", presenter.PointCheckoutViewModel.PresentValue);
            Assert.True(TestProgram.WaitFor(() => presenter.PointCheckoutViewModel.Mode == "Auto"));
            // Only the first two event time stamps are compared, as formatted text.
            Assert.Equal(new[] { "31/5/2024 Fri 12:30:0", "**/**/**** *** **:**:**" }, presenter.PointCheckoutViewModel.EventTimeStamps.Take(2));

            var results = Write(presenter, "PresentValue", "60");

            Assert.True(TestProgram.WaitFor(() => results.Any(x => x.WriteStatusData == WriteStatus.Success)));
            var reopened = Open<AoPointCheckoutViewModel>(_points.Ao, true).PointCheckoutViewModel;
            // After the write, a reopened presenter must show the new value, and its mode must
            // have changed from Auto to Manual.
            Assert.True(TestProgram.WaitFor(() => reopened.PresentValue == "60" && reopened.Mode == "Manual"));
        }

        [Fact]
        public void AvAndAccumulatorPointsShowTheirTypeTablesColumnsUnderThePresentersNames()
        {
            // The AV's Cov comes from the AnalogValue table's CovIncrement column, and the
            // accumulator's TerminalAddress comes from the Accumulator table's TechnicalAddress
            // column.
            var av = Open<AvPointCheckoutViewModel>(_points.Av, false).PointCheckoutViewModel;
            var acc = Open<AccPointCheckoutViewModel>(_points.Acc, false).PointCheckoutViewModel;

            Assert.Equal(0.25f, av.Cov);
            Assert.Equal("DI3", acc.TerminalAddress);
            Assert.Equal(2f, acc.Scale);
        }
    }
}
