/*
 * Runs the point summary presenter resolved from the container against a project of its own whose
 * controller is device 3101. The Rows fixture inserts two plants and four points, the last of them
 * pointing at AI instance 9. The tests list and page the points, refresh their values, and collect
 * per-point errors from the RefreshPointSummaryList event. They also narrow the list through a
 * PointFiltersPresenter, and request mode and relinquish commands, waiting on the events raised
 * when the answers arrive. Each helper adds a new handler to the presenter's events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using BacnetPropertyType = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetPropertyType;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Presenters.Filters;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The point summary screen's jobs through its presenters as the start wires them, over a project of its own
    /// whose controller is the stand-in device 3101 (answers ReadProperty): an AI, an AV and a MSV it has, and an
    /// AI 9 it lacks.
    /// </summary>
    public class PointSummaryTests : IClassFixture<PointReadDecodingTests.Devices>, IClassFixture<PointSummaryTests.Rows>
    {
        private readonly Rows _project;

        /// <summary>
        /// Each test class instance resolves this presenter from the container, and the helpers
        /// below subscribe their handlers to it.
        /// </summary>
        private readonly IPointSummaryPresenter _presenter = TestProgram.Container.Create<IPointSummaryPresenter>();

        public PointSummaryTests(Rows project)
        {
            _project = project;
        }

        /// <summary>
        /// The database rows: two plants, the controller and its points (the MSV's checkout passed).
        /// </summary>
        public class Rows
        {
            private readonly int _projectId;

            /// <summary>
            /// Inserts the project, then the controller, then the plants, then the points, each
            /// after the row its keys refer to. The points keep the order SpaceTemp, Setpoint,
            /// FanSpeed, Missing, which Points and the tests index by.
            /// </summary>
            public Rows()
            {
                Assert.NotNull(TestProgram.Container);
                var project = new Project("Point summary tests", "device 3101", Guid.NewGuid().ToString());
                TestDatabase.Repository<Project>().Insert(project, false);
                _projectId = project.Id;
                var controller = new Controller { Guid = Guid.NewGuid().ToString(), ProjectId = project.Id, ControllerName = "VAV-3101", ControllerTypeId = 2, InstanceNumber = 3101, UniqueId = string.Empty, IpAddress = "127.0.0.1" };
                TestDatabase.Repository<Controller>().Insert(controller, false);
                // ControllerId must be set before AddPoint runs, because AddPoint stamps each
                // point with it.
                ControllerId = controller.Id;
                var plants = new[] { "AHU-1", "AHU-2" }.Select(x => new Plant { Guid = Guid.NewGuid().ToString(), ProjectId = project.Id, PlantName = x, ControllerId = controller.Id }).ToList();
                plants.ForEach(x => TestDatabase.Repository<Plant>().Insert(x, false));
                PlantIds = plants.Select(x => x.Id).ToList();
                // The last argument is the PointStatusId. The list test expects 1 to show as
                // Passed and 4 as NotTested.
                Points = new[] { AddPoint("SpaceTemp", DbPointType.AI, 1, plants[0].Id, 4), AddPoint("Setpoint", DbPointType.AV, 1, plants[0].Id, 4),
                    AddPoint("FanSpeed", DbPointType.MV, 1, plants[1].Id, 1), AddPoint("Missing", DbPointType.AI, 9, plants[1].Id, 4) };
            }

            public int ControllerId { get; }

            public List<int> PlantIds { get; }

            /// <summary>
            /// The point ids: SpaceTemp, Setpoint, FanSpeed, Missing.
            /// </summary>
            public int[] Points { get; }

            private int AddPoint(string name, DbPointType type, int instance, int plantId, int status)
            {
                var point = new DataPoint { Guid = Guid.NewGuid().ToString(), ProjectId = _projectId, DataPointName = name, InstanceId = instance, PointTypeId = (int)type, PlantId = plantId, ControllerId = ControllerId, PointStatusId = status, IsVisible = 1 };
                TestDatabase.Repository<DataPoint>().Insert(point, false);
                return point.Id;
            }
        }

        private PointSummaryContext Context()
        {
            // Points the presenter at the fixture's controller and marks it online.
            return new PointSummaryContext { ControllerId = _project.ControllerId, IsControllerOnline = true };
        }

        /// <summary>
        /// Loads the list, refreshes it from the controller and gathers the errors until every point has answered.
        /// </summary>
        private void Refresh(List<PointSummaryViewModel> points, Dictionary<int, ErrorDetails> errors, Func<bool> answered)
        {
            // Event args that are not the error dictionary type count as empty. Each entry
            // overwrites any earlier one for the same point id, so repeated events do not add
            // duplicates.
            _presenter.RefreshPointSummaryList += (sender, e) =>
            {
                var error = e as EventArgs<Dictionary<int, ErrorDetails>>;
                (error == null ? new Dictionary<int, ErrorDetails>() : error.Value).ToList().ForEach(x => errors[x.Key] = x.Value);
            };
            _presenter.RefreshValues(points.Select(x => x.DataPointId).ToList(), true);
            Assert.True(TestProgram.WaitFor(answered));
        }

        /// <summary>
        /// Lists the points, subscribes to ModeDataRetrieved before sending the request so the
        /// signal is not missed, and waits up to TestProgram.Patience. The modes are then read from
        /// the returned list.
        /// </summary>
        private List<PointSummaryViewModel> RequestMode()
        {
            var points = _presenter.GetPointsFromController(Context()).ToList();
            var answered = new ManualResetEventSlim();
            _presenter.ModeDataRetrieved += (sender, e) => answered.Set();
            Assert.True(_presenter.RequestRefreshModeForAll(true, _project.ControllerId));
            Assert.True(answered.Wait(TestProgram.Patience));
            return points;
        }

        [Fact]
        public void PointListShowsTheDevicesValuesAndTheDatabaseStatuses()
        {
            var points = _presenter.GetPointsFromController(Context()).ToList();
            var fanSpeed = points.Single(x => x.DataPointId == _project.Points[2]);

            // The wait ends once FanSpeed has state text and SpaceTemp has a present value.
            Refresh(points, new Dictionary<int, ErrorDetails>(), () => fanSpeed.StateText.Length > 0 && points[0].PresentValue.Length > 0);

            Assert.Equal(new[] { "SpaceTemp", "Setpoint", "FanSpeed", "Missing" }, points.Select(x => x.DataPointName));
            Assert.Equal("21.5", points[0].PresentValue);
            Assert.Equal(new[] { "2", "Medium", "Normal" }, new[] { fanSpeed.PresentValue, fanSpeed.StateText, fanSpeed.EventState });
            Assert.Equal(new[] { PointCheckoutStatus.NotTested, PointCheckoutStatus.Passed }, new[] { points[0].PointCheckoutStatus, fanSpeed.PointCheckoutStatus });
            // Paging with 1 and 2 yields the third and fourth points, FanSpeed and Missing. So the
            // page index counts from zero and each page holds two points.
            Assert.Equal(new[] { "FanSpeed", "Missing" }, _presenter.GetPointsFromControllerPaged(Context(), 1, 2).Select(x => x.DataPointName));
        }

        [Fact]
        public void APointWhoseDevicePropertyReadFailsShowsItsError()
        {
            var points = _presenter.GetPointsFromController(Context()).ToList();
            var errors = new Dictionary<int, ErrorDetails>();

            // Waits for any error. Only Missing, which is AI instance 9, must report one, and it
            // must report error class 1 and code 31.
            Refresh(points, errors, () => errors.Count > 0);

            var error = Assert.Single(errors);
            Assert.Equal(_project.Points[3], error.Key);
            Assert.Equal(new uint[] { 1, 31 }, new[] { error.Value.ErrorClass, error.Value.ErrorCode });
        }

        [Fact]
        public void FiltersListThePlantsTypesAndStatusesAndNarrowTheList()
        {
            var filters = new PointFiltersPresenter(new ControllerViewModel(new ControllerCoreModel { Id = _project.ControllerId, IsOnline = true }), false) { IsActivated = true };

            // Filter list 0 holds plants and list 1 holds point types. AHU-2 holds FanSpeed (an
            // MV) and Missing (an AI), so choosing AHU-2 and then AI leaves only Missing.
            filters.ApplyFilter(0, filters.GetFiltersList(0).Single(x => x.Id == _project.PlantIds[1]), true);
            filters.ApplyFilter(1, filters.GetFiltersList(1).Single(x => x.Id == (int)DbPointType.AI), true);

            Assert.Equal(new[] { "All Plants", "AHU-1", "AHU-2" }, filters.GetFiltersList(0).Select(x => x.Name));
            Assert.Contains(filters.GetFiltersList(2), x => x.Name == "Not Required");
            Assert.Equal(new[] { "Missing" }, _presenter.GetPointsFromController(filters.GetPointSummaryContext()).Select(x => x.DataPointName));
        }

        [Fact]
        public void ModeShowsACommandAndRelinquishReleasesItOnlyOnCommandablePoints()
        {
            var written = new ManualResetEventSlim();
            // Writes 25 to AV 1 first, so Setpoint starts in Manual before any relinquish.
            TestProgram.Container.Create<IPointCheckoutBacnetHandler>().WritePointProperties(3101, new[]
            {
                new BacnetProperty { ParentBacnetObjectType = BacnetObjectType.AnalogValue, ParentObjectInstanceId = 1, PropertyId = (uint)BacnetPropertyType.PresentValue, Value = "25" }
            }, x => written.Set());
            Assert.True(written.Wait(TestProgram.Patience));
            var before = RequestMode();
            var relinquished = new List<bool>();
            _presenter.RelinquishControlCompleted += (sender, e) => relinquished.Add(e.Value);

            // The relinquish must complete exactly once with true. Afterwards Setpoint returns to
            // Auto, SpaceTemp stays in Test and FanSpeed stays in Manual.
            Assert.True(_presenter.RequestRelinquishControlForAll(true));
            Assert.True(TestProgram.WaitFor(() => relinquished.Count > 0));
            var after = RequestMode();

            Assert.Equal(new[] { true }, relinquished);
            Assert.Equal(new[] { Mode.Test, Mode.Manual, Mode.Manual }, before.Take(3).Select(x => x.DataPointMode));
            Assert.Equal(new[] { Mode.Test, Mode.Auto, Mode.Manual }, after.Take(3).Select(x => x.DataPointMode));
        }
    }
}
