/*
 * These tests run the network screens through the ISharedNetworkPresenter taken from TestProgram's
 * container. xUnit builds a new instance for every test. The constructor registers a subscriber
 * whose update handler signals _updated, loads the data and waits for the first update, and
 * Dispose unregisters that subscriber. Show sets a filter, waits for the update it causes and
 * returns that subscriber's channels. Controllers flattens them into plant and unitary
 * controllers, and Online reduces those to the sorted, distinct instance numbers of the online
 * ones. The tests drive discovery, refresh, mapping, an unmapped scan and property reads against
 * the project's controllers 3001 to 3005.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.CPOpen.Tool.ICS.App;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Presenters.Filters;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The network screens' jobs through the presenters as the start wires them, over the test project and the
    /// controllers the stack stand-in simulates.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        private static readonly TimeSpan Patience = TestProgram.Patience;

        private readonly IInversionOfControlWrapper _container = TestProgram.Container;

        private readonly ISharedNetworkPresenter _network;

        private readonly Guid _subscriber;

        /// <summary>
        /// An AutoResetEvent resets itself after releasing one wait, so each WaitOne waits for an
        /// update signalled since the previous wait took one.
        /// </summary>
        private readonly AutoResetEvent _updated = new AutoResetEvent(false);

        public NetworkTests()
        {
            _network = _container.Create<ISharedNetworkPresenter>();
            _subscriber = _network.Register();
            // Only the update handler is given, so the second slot is passed null.
            _network.SetEventHanders(_subscriber, (sender, e) => _updated.Set(), null);
            _network.LoadData();
            Assert.True(_updated.WaitOne(Patience));
        }

        public void Dispose()
        {
            _network.Unregister(_subscriber);
        }

        private List<ChannelDataWithListOfUnitaryControllersViewModel> Show(NetworkFilter filter)
        {
            _network.SetFilter(filter, _subscriber);
            // The subscriber's data is read only after the update that the new filter causes has
            // been signalled.
            Assert.True(_updated.WaitOne(Patience));
            return _network.GetData(_subscriber);
        }

        private List<ControllerViewModel> Controllers()
        {
            var channels = Show(new SingleNetworkFilter());
            // Each channel adds its plant controller and all of its unitary controllers, so the
            // list covers every controller in the tree shown by SingleNetworkFilter.
            return channels.Select(x => x.PlantControllerViewModel).Concat(channels.SelectMany(x => x.UnitaryControllerList)).ToList();
        }

        private List<int> Online()
        {
            // The numbers are sorted and made distinct, so tests can compare them with plain
            // ascending arrays such as { 3001, 3002 }.
            return Controllers().Where(x => x.IsOnline).Select(x => x.InstanceNumber).Distinct().OrderBy(x => x).ToList();
        }


        [Fact]
        public void TreeFilteredToAPlantControllerShowsItsChannelAndUnitaryControllers()
        {
            var filters = new ControllerFiltersPresenter { IsActivated = true };
            // The filter list is taken from group 0, the entry whose Id is the plant controller's
            // database id is chosen, and it is applied with true.
            filters.ApplyFilter(0, filters.GetFiltersList(0).Single(x => x.Id == TestProgram.PlantId), true);

            var channel = Assert.Single(Show(filters.GetNetworkFilter()));

            Assert.Equal("Channel 1", channel.ChannelCoreModel.ChannelName);
            Assert.Equal("PLANT-3001", channel.PlantControllerViewModel.ControllerName);
            Assert.Equal("Floor 1", _network.Subnets.Single(x => x.Id == channel.PlantControllerViewModel.SubnetId).SubnetName);
            // The names are sorted before comparing, so the order of UnitaryControllerList does
            // not matter.
            Assert.Equal(new[] { "VAV-3002", "VAV-3004", "VAV-3005" }, channel.UnitaryControllerList.Select(x => x.ControllerName).OrderBy(x => x));
        }

        [Fact]
        public void DiscoverAfterReconnectMarksTheAnsweringControllersOnline()
        {
            _network.Reconnect(NetworkCommands.ToAddress("127.0.0.1"), NetworkCommands.ToAddress("255.0.0.0"), 47808);

            _network.Discover();

            // Online is read straight after Discover, so the test relies on Discover finishing its
            // round before it returns. 3003 and 3005 are not expected to answer.
            Assert.Equal(new[] { 3001, 3002, 3004 }, Online());
            _network.NetworkRefresh();
            // NetworkRefresh must clear the online state of every controller.
            Assert.Empty(Online());
        }

        [Fact]
        public void DiscoveringAReversedRangeFindsTheControllersInIt()
        {
            _network.NetworkRefresh();

            // The range is given high bound first, and the test expects the controllers from 3001
            // to 3002 to be found.
            _network.DiscoverRange(3002, 3001);

            Assert.True(TestProgram.WaitFor(() => Online().SequenceEqual(new[] { 3001, 3002 })));
            // The half-second pause followed by a second check makes sure no controller outside
            // the range comes online late.
            Thread.Sleep(500);
            Assert.Equal(new[] { 3001, 3002 }, Online());
        }

        [Fact]
        public void MappingIsStoredAUniqueIdOfAnotherControllerIsADuplicateAndUnmapClearsIt()
        {
            var controllers = _container.Create<IControllerService>();
            int duplicateId;

            _network.MapOrUpdateControllerWithBarCodeScannedUniqueID(TestProgram.Vav3002Id, "UID-3002", 3002);
            Assert.True(_updated.WaitOne(Patience));

            Assert.Equal("UID-3002", controllers.GetById(TestProgram.Vav3002Id).UniqueId);
            Assert.Equal(3002, controllers.GetById(TestProgram.Vav3002Id).MappedDeviceInstance);
            // A UniqueId that is already stored is reported as a duplicate, and duplicateId
            // returns the controller that holds it.
            Assert.True(_network.IsControllerDuplicate("UID-3002", 0, out duplicateId));
            Assert.Equal(TestProgram.Vav3002Id, duplicateId);
            // Instance 3002 is already mapped, so a different UniqueId with that instance still
            // counts as a duplicate. Only instance 0 with an unknown id does not.
            Assert.True(_network.IsControllerDuplicate("UID-OTHER", 3002, out duplicateId));
            Assert.False(_network.IsControllerDuplicate("UID-OTHER", 0, out duplicateId));
            Assert.True(_network.UnmapController(TestProgram.Vav3002Id));
            // Unmapping must clear both the stored UniqueId and MappedDeviceInstance.
            Assert.Equal(string.Empty, controllers.GetById(TestProgram.Vav3002Id).UniqueId);
            Assert.Equal(0, controllers.GetById(TestProgram.Vav3002Id).MappedDeviceInstance);
        }

        [Fact]
        public void UnmappedScanReportsTheOnlineControllersOfTheTypeThatAreNotInTheProject()
        {
            var presenter = _container.Create<IUnmappedControllerPresenter>();
            List<ControllerViewModel> found = null;
            // The handler is kept in a variable so that it can be removed again with -= below.
            EventHandler<EventArgs<List<ControllerViewModel>>> received = (sender, e) => found = e.Value;
            presenter.DevicePropertyReceived += received;

            var result = presenter.GetOnlineControllers(NetworkCommands.ToAddress("127.0.0.1"), NetworkCommands.ToAddress("255.0.0.0"), 47808, DbControllerType.CP_VAV);

            // The returned task is already complete, but the controllers arrive through
            // DevicePropertyReceived, so the test waits on found.
            Assert.True(result.IsCompleted);
            Assert.True(TestProgram.WaitFor(() => found != null));
            // The one-second pause lets later events replace found before unsubscribing. The
            // assertions then check the last list reported: only 3003 is online, of type CP_VAV
            // and not in the project.
            Thread.Sleep(1000);
            presenter.DevicePropertyReceived -= received;
            var controller = Assert.Single(found);
            Assert.Equal(3003, controller.InstanceNumber);
            Assert.Equal("VAV-3003", controller.ControllerName);
        }

        [Fact]
        public void PropertiesOfAnOnlineControllerAreReadFromTheDevice()
        {
            // Discover runs first so that 3001 is online when its properties are read from the
            // device.
            _network.Discover();
            var plant = Controllers().Single(x => x.InstanceNumber == 3001);
            var presenter = _container.Create<IControllerPropertiesPresenter>();
            var properties = presenter.ControllerPropertiesViewModelData;

            presenter.FillControllerProperties(plant);

            // The name and instance id are checked at once, while the model name and software
            // version are read from the device and arrive later, which is why they are polled.
            Assert.Equal("PLANT-3001", properties.ControllerName);
            Assert.Equal("3001", properties.InstanceId);
            Assert.True(TestProgram.WaitFor(() => properties.ApplicationSoftwareVersion != null && properties.ModelName == "PC-TEST"));
            Assert.Equal("4.2.1", properties.FirmwareRevision);
            Assert.Equal("Operational", properties.SystemStatus);
            Assert.Equal("1.0.7", properties.ApplicationSoftwareVersion);
        }
    }
}
