/*
 * These tests run the functional checkout presenters end to end. A class fixture inserts a
 * project, controller, plant, points, parameters and two point groups, then discovers device 3401
 * so that reads and writes can reach it. Outputs and Inputs build a fresh presenter and block
 * until its LoadData callback fires. Written and RequestMode subscribe to a presenter event, start
 * the request and wait for the answer. The tests then drive refreshes, writes, pins, mode and
 * relinquish requests, and poll with TestProgram.WaitFor where values arrive after the call
 * returns. xUnit gives every test in this class the same Rows instance, so the stored rows and
 * device values a test leaves behind are what the next test sees.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.ICS.App;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The functional checkout screens' jobs through their presenters as the start wires them, over a plant of its own
    /// on the stand-in device 3401: outputs Damper (AO) and Fan (BO); Damper's inputs RoomTemp and SupplyTemp and
    /// parameter Offset; Fan's inputs RoomTemp and Setpoint (AV) and parameters Gain and Missing (no such object).
    /// </summary>
    public class FunctionalCheckoutTests : IClassFixture<FunctionalCheckoutTests.Rows>
    {
        private readonly Rows _plant;

        /// <summary>
        /// xUnit passes in the single Rows instance it built for this class, so the constructor
        /// only stores it.
        /// </summary>
        public FunctionalCheckoutTests(Rows plant)
        {
            _plant = plant;
        }

        /// <summary>
        /// The database rows of the plant, and the device found.
        /// </summary>
        public class Rows
        {
            public Rows()
            {
                // The repositories, the discovery handler and the request sender below are all
                // taken from TestProgram, so its container is checked first.
                Assert.NotNull(TestProgram.Container);
                var project = new Project("Functional checkout tests", "device 3401", Guid.NewGuid().ToString());
                // Each Id is read right after its Insert, and later rows carry those ids. The
                // inserts therefore must run in this order: project, controller, plant, then
                // points, parameters and groups.
                TestDatabase.Repository<Project>().Insert(project, false);
                ProjectId = project.Id;
                var controller = new Controller { Guid = Guid.NewGuid().ToString(), ProjectId = ProjectId, ControllerName = "PLANT-3401", ControllerTypeId = 149, InstanceNumber = 3401, UniqueId = string.Empty, IpAddress = "127.0.0.1" };
                TestDatabase.Repository<Controller>().Insert(controller, false);
                ControllerId = controller.Id;
                var plant = new Plant { Guid = Guid.NewGuid().ToString(), ProjectId = ProjectId, PlantName = "AHU-34", ControllerId = ControllerId };
                TestDatabase.Repository<Plant>().Insert(plant, false);
                PlantId = plant.Id;
                // AddPoint and AddParameter read ProjectId, PlantId and ControllerId, so they must
                // only be called after those three are set above.
                Damper = AddPoint("Damper", DbPointType.AO, 1);
                Fan = AddPoint("Fan", DbPointType.BO, 1);
                var roomTemp = AddPoint("RoomTemp", DbPointType.AI, 1);
                var supplyTemp = AddPoint("SupplyTemp", DbPointType.AI, 2);
                var setpoint = AddPoint("Setpoint", DbPointType.AV, 1);
                Offset = AddParameter("Offset", 1);
                Gain = AddParameter("Gain", 2);
                // AParameterDefaultTheControllerRefusesIsNotKept writes to this parameter and
                // expects the write to fail.
                Missing = AddParameter("Missing", 9);
                // A group links one output to comma-separated id lists of its inputs and its
                // parameters. For example, Damper's inputs are stored as the ids of RoomTemp and
                // SupplyTemp joined by a comma. RoomTemp belongs to both groups.
                TestDatabase.Repository<DataPointGroup>().Insert(new DataPointGroup { ProjectId = ProjectId, OutputDataPointId = Damper, InputDataPointIds = $"{roomTemp},{supplyTemp}", InputParameterPointIds = $"{Offset}", PlantId = PlantId, ControllerId = ControllerId }, false);
                TestDatabase.Repository<DataPointGroup>().Insert(new DataPointGroup { ProjectId = ProjectId, OutputDataPointId = Fan, InputDataPointIds = $"{roomTemp},{setpoint}", InputParameterPointIds = $"{Gain},{Missing}", PlantId = PlantId, ControllerId = ControllerId }, false);
                // Discovery finishes after DiscoverRange returns, so the constructor polls until
                // the request sender knows device 3401. Every read and write in the tests depends
                // on that device being known.
                TestProgram.Container.Create<IDeviceDiscoveryBacnetHandler>().DiscoverRange(3401, 3401);
                Assert.True(TestProgram.WaitFor(() => TestProgram.Container.Create<IAsynchronousBacnetRequestSender>().GetDevice(3401) != null));
            }

            public int ProjectId { get; }

            public int ControllerId { get; }

            public int PlantId { get; }

            public int Damper { get; }

            public int Fan { get; }

            public int Offset { get; }

            public int Gain { get; }

            public int Missing { get; }

            private int AddPoint(string name, DbPointType type, int instance)
            {
                // PointTypeId stores the DbPointType as its integer, and the instance number ties
                // the row to the device object of that type and instance.
                var point = new DataPoint { Guid = Guid.NewGuid().ToString(), ProjectId = ProjectId, DataPointName = name, InstanceId = instance, PointTypeId = (int)type, PlantId = PlantId, ControllerId = ControllerId, IsVisible = 1 };
                TestDatabase.Repository<DataPoint>().Insert(point, false);
                return point.Id;
            }

            private int AddParameter(string name, int instance)
            {
                // DefaultValue 5 is the value AParameterDefaultTheControllerRefusesIsNotKept
                // expects Missing to keep after its write is refused.
                var parameter = new ParameterPoint { Guid = Guid.NewGuid().ToString(), ProjectId = ProjectId, ControllerId = ControllerId, PlantId = PlantId, Name = name, Unit = "K", DefaultValue = 5, InstanceId = instance };
                TestDatabase.Repository<ParameterPoint>().Insert(parameter, false);
                return parameter.Id;
            }
        }

        /// <summary>
        /// This builds a new presenter on every call, so a call made after a write or a pin reloads
        /// what is stored instead of reusing earlier view models.
        /// </summary>
        private IFCOutputPointSummaryPresenter Outputs()
        {
            var presenter = TestProgram.Container.Create<IFCOutputPointSummaryPresenter>();
            // LoadData's callback sets this event. Waiting with TestProgram.Patience turns a load
            // that never finishes into a failed assertion instead of a hung test.
            var loaded = new ManualResetEventSlim();
            presenter.LoadData(_plant.ControllerId, _plant.PlantId, loaded.Set);
            Assert.True(loaded.Wait(TestProgram.Patience));
            return presenter;
        }

        /// <summary>
        /// This works like Outputs but also takes the output point whose group decides which inputs
        /// and parameters are loaded.
        /// </summary>
        private IFCInputPointSummaryPresenter Inputs(int outputPointId)
        {
            var presenter = TestProgram.Container.Create<IFCInputPointSummaryPresenter>();
            var loaded = new ManualResetEventSlim();
            presenter.LoadData(_plant.ControllerId, _plant.PlantId, outputPointId, loaded.Set);
            Assert.True(loaded.Wait(TestProgram.Patience));
            return presenter;
        }

        private static FCPointSummaryViewModel Row(IFCInputPointSummaryPresenter presenter, string name)
        {
            // Inputs and parameters are searched together by display name, and Single throws if
            // the name is missing or appears twice.
            return presenter.PointViewModels.Concat(presenter.ParameterViewModels).Single(x => x.DataPointName == name);
        }

        private static WriteStatus Written(IFCInputPointSummaryPresenter presenter, string name, string value)
        {
            // The status is nullable so that WaitFor can tell "no answer yet" apart from any
            // answer. The handler is attached before the write starts, so an answer that comes
            // quickly is not missed.
            WriteStatus? status = null;
            presenter.UpdatePresentValueCompleted += (sender, e) => status = e.Value.WriteStatusData;
            // UpdatePresentValue's return is checked on its own, and the write's outcome arrives
            // later through UpdatePresentValueCompleted.
            Assert.True(presenter.UpdatePresentValue(Row(presenter, name), value, true));
            Assert.True(TestProgram.WaitFor(() => status.HasValue));
            return status.Value;
        }

        private void RequestMode(IFCOutputPointSummaryPresenter outputs)
        {
            var answered = new ManualResetEventSlim();
            // The handler is attached before the request, so a mode answer that comes quickly
            // still sets the event.
            outputs.ModeDataReceived += (sender, e) => answered.Set();
            Assert.True(outputs.RequestRefershModeForAll(true, _plant.ControllerId, _plant.PlantId));
            Assert.True(answered.Wait(TestProgram.Patience));
        }

        [Fact]
        public void OutputsAndTheInputsAndParametersOfAnOutputShowTheDevicesValues()
        {
            var outputs = Outputs();
            var inputs = Inputs(_plant.Damper);

            // The output presenter refreshes by point ids, while the input presenter refreshes by
            // view models, which here are the inputs and the parameters together.
            outputs.RefreshValues(outputs.PointViewModels.Select(x => x.DataPointId).ToList(), true);
            inputs.RefreshValues(inputs.PointViewModels.Concat(inputs.ParameterViewModels).ToList(), true);

            Assert.Equal(new[] { "Damper", "Fan" }, outputs.PointViewModels.Select(x => x.DataPointName).OrderBy(x => x));
            // The device values arrive after RefreshValues returns, so these assertions poll. The
            // point names, filled in during LoadData, are checked directly.
            Assert.True(TestProgram.WaitFor(() => outputs.PointViewModels.All(x => x.EventState == "Normal")));
            Assert.True(TestProgram.WaitFor(() => Row(inputs, "SupplyTemp").PresentValue == "16" && Row(inputs, "Offset").PresentValue == "7.5"));
            Assert.Equal(new[] { "RoomTemp", "SupplyTemp" }, inputs.PointViewModels.Select(x => x.DataPointName).OrderBy(x => x));
            // RoomTemp's value comes from the device, while the unit "K" is the Unit stored on the
            // Offset parameter row by AddParameter.
            Assert.Equal(new[] { "21.5", "K" }, new[] { Row(inputs, "RoomTemp").PresentValue, Row(inputs, "Offset").EngineeringUnit });
        }

        [Fact]
        public void APinnedInputSortsFirstAfterAReloadUntilUnpinned()
        {
            var inputs = Inputs(_plant.Damper);
            var supplyTemp = Row(inputs, "SupplyTemp");
            var saved = new ManualResetEventSlim();

            // The pin is set on the view model first, and UpdatePinStatus saves it. A fresh Inputs
            // presenter then shows the order that a reload gives.
            supplyTemp.IsPinned = true;
            inputs.UpdatePinStatus(_plant.ProjectId, supplyTemp, x => saved.Set());
            Assert.True(saved.Wait(TestProgram.Patience));
            var pinned = Inputs(_plant.Damper).PointViewModels;
            // A ManualResetEventSlim stays set until it is reset. Without Reset, the second Wait
            // would return at once, before the unpin is saved.
            saved.Reset();
            // The pin is removed before any assertion runs, so the shared rows are back in their
            // first order even if an assertion below fails.
            supplyTemp.IsPinned = false;
            inputs.UpdatePinStatus(_plant.ProjectId, supplyTemp, x => saved.Set());
            Assert.True(saved.Wait(TestProgram.Patience));

            Assert.Equal(new[] { "SupplyTemp", "RoomTemp" }, pinned.Select(x => x.DataPointName));
            Assert.True(pinned[0].IsPinned);
            Assert.Equal(new[] { "RoomTemp", "SupplyTemp" }, Inputs(_plant.Damper).PointViewModels.Select(x => x.DataPointName));
            // Pinning an input must not change the order of the outputs, which stays Damper then
            // Fan.
            Assert.Equal(new[] { "Damper", "Fan" }, Outputs().PointViewModels.Select(x => x.DataPointName));
        }

        [Fact]
        public void AWrittenOutputValueAndParameterDefaultAreReadBack()
        {
            var outputs = Outputs();
            WriteStatus? status = null;
            outputs.UpdatePresentValueCompleted += (sender, e) => status = e.Value.WriteStatusData;

            // The Damper write is checked only through UpdatePresentValueCompleted's status,
            // because its stored result is read back later by a fresh presenter.
            Assert.True(outputs.UpdatePresentValue(_plant.Damper, "42", true));
            Assert.True(TestProgram.WaitFor(() => status.HasValue));
            var inputs = Inputs(_plant.Fan);
            var gainWritten = Written(inputs, "Gain", "9.5");
            var reloaded = Outputs();
            reloaded.RefreshValues(new[] { _plant.Damper }, true);
            var fanInputs = Inputs(_plant.Fan);
            // This is read before RefreshValues, so it is the value LoadData filled in from the
            // stored parameter. That shows the write changed the stored default as well as the
            // device value checked below.
            var storedGain = Row(fanInputs, "Gain").PresentValue;
            fanInputs.RefreshValues(fanInputs.ParameterViewModels, true);

            Assert.Equal(new[] { WriteStatus.Success, WriteStatus.Success }, new[] { status.Value, gainWritten });
            Assert.True(TestProgram.WaitFor(() => reloaded.PointViewModels.Single(x => x.DataPointId == _plant.Damper).PresentValue == "42"));
            Assert.Equal("9.5", storedGain);
            Assert.True(TestProgram.WaitFor(() => Row(fanInputs, "Gain").PresentValue == "9.5"));
        }

        [Fact]
        public void AParameterDefaultTheControllerRefusesIsNotKept()
        {
            var inputs = Inputs(_plant.Fan);

            // The device refuses this write, so the status must be Failed.
            var status = Written(inputs, "Missing", "1");

            Assert.Equal(WriteStatus.Failed, status);
            // A fresh load still shows the stored default of 5, so a refused write leaves the
            // parameter row unchanged.
            Assert.Equal("5", Row(Inputs(_plant.Fan), "Missing").PresentValue);
        }

        /// <summary>
        /// The start's commands on a controller of the open project: a pin without the input id and writes without the
        /// value stop with the usage message instead of pinning or writing the output.
        /// </summary>
        [Fact]
        public void FcpinWithoutTheInputIdAndFcwriteWithoutTheValueShowTheUsage()
        {
            var output = new StringWriter();
            var shell = new Shell(output);
            // FunctionalCheckoutCommands is added on top of what NetworkCommands.Add returns, and
            // both write to the same StringWriter that is read below.
            FunctionalCheckoutCommands.Add(shell, TestProgram.Container, NetworkCommands.Add(shell, TestProgram.Container, null, output), output);

            // Each command leaves out its last argument, so each should write exactly one usage
            // line and no pin or write should happen.
            shell.Execute($"fcpin {TestProgram.PlantId} 1 1 input");
            shell.Execute($"fcwrite {TestProgram.PlantId} 1 1 parameter 201");
            shell.Execute($"fcwrite {TestProgram.PlantId} 1 1 input 105");

            var lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            // Each line is cut at " (usage: ", so only the error text is compared. A line without
            // that marker makes IndexOf return -1, and Substring then throws.
            Assert.Equal(new[] { "fcpin: missing input id", "fcwrite: missing value", "fcwrite: missing value" }, lines.Select(x => x.Substring(0, x.IndexOf(" (usage: "))));
        }

        [Fact]
        public void ModeOfTheOutputsAndRelinquishOfAllReleaseOnlyThePlantsOutputs()
        {
            var outputs = Outputs();
            // The mode is read once before the relinquish, so that Fan's Manual mode can be
            // compared with the Auto mode afterwards.
            RequestMode(outputs);
            var fanBefore = outputs.PointViewModels.Single(x => x.DataPointName == "Fan").DataPointMode;
            var relinquished = new ManualResetEventSlim();
            var result = false;
            outputs.RelinquishControlCompleted += (sender, e) =>
            {
                result = e.Value;
                relinquished.Set();
            };

            // The result comes through RelinquishControlCompleted, which is attached above before
            // this request so a quick answer is not missed.
            Assert.True(outputs.RequestRelinquishControlForAll(true));
            Assert.True(relinquished.Wait(TestProgram.Patience));
            RequestMode(outputs);
            var inputs = Inputs(_plant.Fan);
            // Setpoint is an input, not an output. Refreshing it shows whether the relinquish left
            // it alone, and it must stay Manual while both outputs become Auto.
            inputs.RefreshValues(inputs.PointViewModels, true);

            Assert.True(result);
            Assert.Equal(Mode.Manual, fanBefore);
            Assert.Equal(new[] { Mode.Auto, Mode.Auto }, outputs.PointViewModels.Select(x => x.DataPointMode));
            Assert.True(TestProgram.WaitFor(() => Row(inputs, "Setpoint").DataPointMode == Mode.Manual));
        }
    }
}
