/*
 * Resolves each presenter interface from the container the start builds and asserts that none
 * comes back null. This covers a point checkout presenter for each point view model type and an
 * event enrollment presenter for each enrollment view model. A registration that the start leaves
 * out makes this test fail at that interface, whether Create throws or returns null.
 */
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The container as the start builds it (Program.Build: 006's ApplicationBuilderBase steps and 002's
    /// BacnetInitializer) serves every presenter that 006 registers.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void TheStartsContainerResolvesEveryPresenterThat006Registers()
        {
            // Every resolution below goes through the one container that TestProgram builds for
            // all tests.
            var container = TestProgram.Container;

            Assert.NotNull(container.Create<IDatabaseSetupHandler>());
            Assert.NotNull(container.Create<IEulaPresenter>());
            Assert.NotNull(container.Create<IOverviewPresenter>());
            Assert.NotNull(container.Create<ISharedNetworkPresenter>());
            Assert.NotNull(container.Create<INetworkPresenter>());
            Assert.NotNull(container.Create<IUnmappedControllerPresenter>());
            Assert.NotNull(container.Create<IControllerPropertiesPresenter>());
            Assert.NotNull(container.Create<IBinaryImportPresenter>());
            Assert.NotNull(container.Create<ISyncPresenter>());
            Assert.NotNull(container.Create<ICloudSyncPresenter>());
            Assert.NotNull(container.Create<IPointSummaryPresenter>());
            Assert.NotNull(container.Create<IFCInputPointSummaryPresenter>());
            Assert.NotNull(container.Create<IFCOutputPointSummaryPresenter>());
            Assert.NotNull(container.Create<IApplicationDownloaderPresenter>());
            // Each closed generic type is resolved on its own, so a single view model type that
            // cannot be served fails here even when the others work.
            Assert.NotNull(container.Create<IPointCheckoutPresenter<AccPointCheckoutViewModel>>());
            Assert.NotNull(container.Create<IPointCheckoutPresenter<AiPointCheckoutViewModel>>());
            Assert.NotNull(container.Create<IPointCheckoutPresenter<AoPointCheckoutViewModel>>());
            Assert.NotNull(container.Create<IPointCheckoutPresenter<AvPointCheckoutViewModel>>());
            Assert.NotNull(container.Create<IPointCheckoutPresenter<BiPointCheckoutViewModel>>());
            Assert.NotNull(container.Create<IPointCheckoutPresenter<BoPointCheckoutViewModel>>());
            Assert.NotNull(container.Create<IPointCheckoutPresenter<BvPointCheckoutViewModel>>());
            Assert.NotNull(container.Create<IPointCheckoutPresenter<MiPointCheckoutViewModel>>());
            Assert.NotNull(container.Create<IPointCheckoutPresenter<MoPointCheckoutViewModel>>());
            Assert.NotNull(container.Create<IPointCheckoutPresenter<MvPointCheckoutViewModel>>());
            Assert.NotNull(container.Create<IEventEnrollmentPresenter<ElapsedTimeEEViewModel>>());
            Assert.NotNull(container.Create<IEventEnrollmentPresenter<ChangeOfStateCountEEViewModel>>());
            Assert.NotNull(container.Create<IEventEnrollmentPresenter<EventEnrollmentViewModel>>());
        }
    }
}
