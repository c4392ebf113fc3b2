/*
 * Seeds the shared test database with data points of controller 3002 and with
 * sequence-of-operations rows. It then marks the plant controller as installed and asks the
 * overview presenter for its header counts and for its per-checkout percentages. The percentages
 * come back through a callback that runs asynchronously, so the test blocks on a
 * ManualResetEventSlim for up to 20 seconds before it reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    public class OverviewTests
    {
        [Fact]
        public void OverviewCountsControllersAndGivesCheckoutPercentagesLeavingOutWhatIsNotRequired()
        {
            var container = TestProgram.Container;
            var projectId = TestProgram.ProjectId;
            // Points of 3002 as (point status, wiring status): 5 is not required, 0 was never tested; 3004 and 3005
            // have no points.
            foreach (var status in new[] { Tuple.Create(1, 1), Tuple.Create(2, 5), Tuple.Create(0, 1), Tuple.Create(5, 3) })
            {
                TestDatabase.Repository<DataPoint>().Insert(new DataPoint { Guid = Guid.NewGuid().ToString(), ProjectId = projectId, ControllerId = TestProgram.Vav3002Id, PointStatusId = status.Item1, WiringStatusId = status.Item2 }, false);
            }

            // Functional rows use the same status codes as points. With 5 left out, the remaining
            // 1, 2 and 0 give 33 percent each for passed, failed and not tested, which is what the
            // Functional assertion expects.
            foreach (var status in new[] { 1, 2, 5, 0 })
            {
                TestDatabase.Repository<SOO>().Insert(new SOO { Guid = Guid.NewGuid().ToString(), ProjectId = projectId, CheckoutStatus = status }, false);
            }

            // Setting InstallationStatus to 1 on the plant controller makes it the one installed
            // controller out of four.
            var plant = TestDatabase.Repository<Controller>().Get(TestProgram.PlantId);
            plant.InstallationStatus = 1;
            TestDatabase.Repository<Controller>().Update(plant, null);
            var presenter = container.Create<IOverviewPresenter>();
            List<OverviewItemViewModel> items = null;
            var ready = new ManualResetEventSlim();

            var header = presenter.GetOverviewHeaderData(projectId);
            presenter.GetOverviewData(projectId, x =>
            {
                items = x;
                ready.Set();
            });

            // The header comes back synchronously, so it is checked before waiting for the
            // callback: 4 controllers in total, 1 of them a plant controller and 3 unitary.
            Assert.Equal(new[] { 4, 1, 3 }, new[] { header.TotalControllersCount, header.PlantControllersCount, header.UnitaryControllersCount });
            Assert.True(ready.Wait(TimeSpan.FromSeconds(20)));
            // The results are keyed by checkout type, and each array is ordered passed, failed,
            // unable to test, not tested, so the arrays below read in that order.
            var byType = items.ToDictionary(x => x.CheckoutName, x => new[] { x.Passed, x.Failed, x.UnableToTest, x.NotTested });
            // Only the plant controller is installed, so 1 of 4 controllers gives 25 percent
            // passed.
            Assert.Equal(25, byType[CheckoutType.Install][0]);
            // The point statuses 1, 2, 0 and 5 become three counted points once 5 is dropped, so
            // passed, failed and not tested are one third each, which rounds to 33.
            Assert.Equal(new[] { 33, 33, 0, 33 }, byType[CheckoutType.Point]);
            // The wiring statuses 1, 5, 1 and 3 become 1, 1 and 3 once 5 is dropped: 2 of 3 passed
            // gives 67, and the 3 lands in unable to test at 33.
            Assert.Equal(new[] { 67, 0, 33, 0 }, byType[CheckoutType.Wiring]);
            Assert.Equal(new[] { 33, 33, 0, 33 }, byType[CheckoutType.Functional]);
        }
    }
}
