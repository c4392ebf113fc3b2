/*
 * Runs the network commands of a text shell against one shared network presenter, which the
 * constructor registers once as a subscriber. Each command loads the open project's network first.
 * It then either sets a filter and reads the subscriber's channel data, or starts a discovery,
 * mapping or scan and waits for the answers before printing. A single refresh is awaited on
 * _uiUpdated, signalled by the presenter's first handler. Streams of answers are awaited by
 * WaitQuiet, which polls _lastAnswer as the handlers stamp it. PointCommands reaches controllers
 * through FindController on the instance that Add returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Presenters.Filters;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The network screens: the controller tree with its filters, discovery, mapping, unmapped controllers and a
    /// controller's properties.
    /// </summary>
    public class NetworkCommands
    {
        /// <summary>
        /// How long a screen waits for the answers of a request it started.
        /// </summary>
        private const int AnswerMilliseconds = 10000;

        /// <summary>
        /// Answers that come in one after the other are taken as complete after this long without one.
        /// </summary>
        private const int QuietMilliseconds = 1000;

        /// <summary>
        /// Creates the presenters that one command uses on its own, for the unmapped scan and for
        /// the properties.
        /// </summary>
        private readonly IInversionOfControlWrapper _container;

        /// <summary>
        /// Supplies bacnet.ip, bacnet.mask and bacnet.port for the unmapped scan.
        /// </summary>
        private readonly Settings _settings;

        private readonly TextWriter _output;

        private readonly ISharedNetworkPresenter _networkPresenter;

        /// <summary>
        /// Identifies this instance to the shared presenter; SetFilter and GetData are both keyed
        /// by it.
        /// </summary>
        private readonly Guid _subscriber;

        /// <summary>
        /// Each Set releases one WaitOne and then resets itself. WaitOne returns on a signal or
        /// after AnswerMilliseconds, and in neither case is an error raised, so a command goes on
        /// with whatever data is there.
        /// </summary>
        private readonly AutoResetEvent _uiUpdated = new AutoResetEvent(false);

        /// <summary>
        /// Stamped by the event handlers and reset to now just before each request, so the quiet
        /// time is counted from the request.
        /// </summary>
        private DateTime _lastAnswer;

        private NetworkCommands(IInversionOfControlWrapper container, Settings settings, TextWriter output)
        {
            _container = container;
            _settings = settings;
            _output = output;
            _networkPresenter = container.Create<ISharedNetworkPresenter>();
            // Registration comes first because the handlers and every later data call need the
            // subscriber id it returns.
            _subscriber = _networkPresenter.Register();
            // The first handler wakes the single-refresh waits; the second only records when an
            // answer arrived, for WaitQuiet.
            _networkPresenter.SetEventHanders(_subscriber, (sender, args) => _uiUpdated.Set(), (sender, args) => _lastAnswer = DateTime.Now);
        }

        /// <summary>
        /// Adds the commands to the shell; the screens of a controller find it through the returned network screen.
        /// </summary>
        public static NetworkCommands Add(Shell shell, IInversionOfControlWrapper container, Settings settings, TextWriter output)
        {
            // One instance serves every command, so all of them share the subscriber and the
            // filter last set on it.
            var commands = new NetworkCommands(container, settings, output);
            shell.Add("tree", "[plantControllerId ...]", "shows subnets, plant controllers, channels and unitary controllers, filtered to the plant controllers given", commands.Tree);
            shell.Add("discover", "[instance | min max]", "discovers all controllers, one instance or a range, and shows the online ones", commands.Discover);
            shell.Add("clear", "", "clears the discovered controllers", args =>
            {
                commands._networkPresenter.ClearData();
                output.WriteLine("Discovered controllers cleared.");
            });
            shell.Add("reconnect", "ip mask port", "restarts BACnet on another address", commands.Reconnect);
            shell.Add("map", "controllerId uniqueId deviceInstance", "maps a controller to a scanned unique id and device instance", commands.Map);
            shell.Add("unmap", "controllerId", "unmaps a controller", commands.Unmap);
            shell.Add("unmapped", "controllerTypeId", "scans for online controllers of the type that are not in the project", commands.Unmapped);
            shell.Add("properties", "controllerId", "shows a controller's properties, read live when it is online", commands.Properties);
            return commands;
        }

        private void Tree(string[] args)
        {
            // Each argument is parsed as an int by its position; with no arguments the list is
            // empty and the whole network is shown.
            var plantControllerIds = args.Select((x, i) => Shell.IntArgument(args, i, "plantControllerId")).ToList();
            Load();
            NetworkFilter filter = new SingleNetworkFilter();
            if (plantControllerIds.Count > 0)
            {
                var filters = new ControllerFiltersPresenter { IsActivated = true };
                foreach (var id in plantControllerIds)
                {
                    // Level 0 holds the plant controllers; an id of -1 never matches, even if it
                    // is listed.
                    var item = filters.GetFiltersList(0).FirstOrDefault(x => x.Id == id && id != -1);
                    if (item == null)
                    {
                        throw new ArgumentException($"unknown plant controller id {id}");
                    }

                    filters.ApplyFilter(0, item, true);
                }

                filter = filters.GetNetworkFilter();
            }

            // The update must be awaited before GetData so that the data reflects the new filter.
            _networkPresenter.SetFilter(filter, _subscriber);
            _uiUpdated.WaitOne(AnswerMilliseconds);
            var channels = _networkPresenter.GetData(_subscriber);
            if (_networkPresenter.Subnets.Count == 0)
            {
                _output.WriteLine("The open project has no subnets.");
            }

            foreach (var subnet in _networkPresenter.Subnets)
            {
                _output.WriteLine($"Subnet {subnet.Id} {subnet.SubnetName}");
                // Plant controllers appear only through their channels; grouping by ControllerId
                // prints one heading per plant with all its channels beneath.
                foreach (var plant in channels.Where(x => x.PlantControllerViewModel.SubnetId == subnet.Id).GroupBy(x => x.PlantControllerViewModel.ControllerId))
                {
                    _output.WriteLine("  Plant controller " + Describe(plant.First().PlantControllerViewModel));
                    foreach (var channel in plant)
                    {
                        _output.WriteLine($"    Channel {channel.ChannelCoreModel.Id} {channel.ChannelCoreModel.ChannelName}");
                        foreach (var unitary in channel.UnitaryControllerList)
                        {
                            _output.WriteLine("      Unitary controller " + Describe(unitary));
                        }
                    }
                }
            }
        }

        private void Discover(string[] args)
        {
            Load();
            // Stamped before the request so that the quiet wait cannot end on an answer time left
            // over from an earlier command.
            _lastAnswer = DateTime.Now;
            // No arguments discovers all controllers, one discovers a single instance, and two or
            // more discover the range given by the first two.
            if (args.Length == 0)
            {
                _networkPresenter.Discover();
            }
            else if (args.Length == 1)
            {
                _networkPresenter.DiscoverId((uint) Shell.IntArgument(args, 0, "instance"));
            }
            else
            {
                _networkPresenter.DiscoverRange((uint) Shell.IntArgument(args, 0, "min"), (uint) Shell.IntArgument(args, 1, "max"));
            }

            WaitQuiet();
            // Controllers resets the filter to the whole network, so a filter left behind by tree
            // hides nothing here.
            var online = Controllers().Where(x => x.IsOnline).ToList();
            _output.WriteLine($"{online.Count} controller(s) online.");
            foreach (var controller in online)
            {
                _output.WriteLine("  " + Describe(controller));
            }
        }

        private void Reconnect(string[] args)
        {
            if (args.Length < 3)
            {
                throw new ArgumentException("missing ip, mask or port");
            }

            // ToAddress throws for text that is not an address, so nothing restarts when ip or
            // mask is malformed.
            _networkPresenter.Reconnect(ToAddress(args[0]), ToAddress(args[1]), (ushort) Shell.IntArgument(args, 2, "port"));
            _output.WriteLine($"BACnet restarted on {args[0]}:{args[2]}.");
        }

        private void Map(string[] args)
        {
            // The controller id is checked and the network reloaded before the other arguments, so
            // an unknown id is reported first.
            var controller = FindController(args);
            if (args.Length < 3)
            {
                throw new ArgumentException("missing uniqueId or deviceInstance");
            }

            var uniqueId = args[1];
            var deviceInstance = Shell.IntArgument(args, 2, "deviceInstance");
            int duplicateId;
            // A duplicate that is the controller itself passes. If controller 4 holds unique id
            // AB12 and instance 1001, "map 4 AB12 1001" goes ahead, while "map 5 AB12 1001" is
            // refused.
            if (_networkPresenter.IsControllerDuplicate(uniqueId, deviceInstance, out duplicateId) && duplicateId != controller.ControllerId)
            {
                _output.WriteLine($"Not mapped: unique id {uniqueId} or device instance {deviceInstance} is already mapped to controller {duplicateId}.");
                return;
            }

            _networkPresenter.MapOrUpdateControllerWithBarCodeScannedUniqueID(controller.ControllerId, uniqueId, deviceInstance);
            _uiUpdated.WaitOne(AnswerMilliseconds);
            // The controller is looked up again after the update so that the printed mapping is
            // the new one.
            _output.WriteLine("Mapped " + Describe(FindController(args)));
        }

        private void Unmap(string[] args)
        {
            var controller = FindController(args);
            var unmapped = _networkPresenter.UnmapController(controller.ControllerId);
            _uiUpdated.WaitOne(AnswerMilliseconds);
            _output.WriteLine(unmapped ? "Unmapped " + Describe(FindController(args)) : $"Controller {controller.ControllerId} could not be unmapped.");
        }

        private void Unmapped(string[] args)
        {
            var controllerType = Shell.IntArgument(args, 0, "controllerTypeId");
            var presenter = _container.Create<IUnmappedControllerPresenter>();
            var found = new List<ControllerViewModel>();
            // Each event carries the complete current list, so the list is replaced rather than
            // appended to; the lock keeps this apart from the printing below.
            EventHandler<EventArgs<List<ControllerViewModel>>> received = (sender, e) =>
            {
                lock (found)
                {
                    found.Clear();
                    found.AddRange(e.Value);
                    _lastAnswer = DateTime.Now;
                }
            };
            presenter.DevicePropertyReceived += received;
            _lastAnswer = DateTime.Now;
            var result = presenter.GetOnlineControllers(ToAddress(_settings.Get("bacnet.ip")), ToAddress(_settings.Get("bacnet.mask")),
                ushort.Parse(_settings.Get("bacnet.port")), (DbControllerType) controllerType);
            // The quiet wait runs only when the returned result reports completion; otherwise
            // whatever has arrived so far is printed.
            if (result.IsCompleted)
            {
                WaitQuiet();
            }

            // Unsubscribing before printing stops later answers from changing the list while it is
            // written out.
            presenter.DevicePropertyReceived -= received;
            lock (found)
            {
                _output.WriteLine($"{found.Count} online controller(s) of type {controllerType} not in the project.");
                foreach (var controller in found.OrderBy(x => x.InstanceNumber))
                {
                    _output.WriteLine($"  {controller.ControllerName} instance {controller.InstanceNumber}");
                }
            }
        }

        private void Properties(string[] args)
        {
            var controller = FindController(args);
            var presenter = _container.Create<IControllerPropertiesPresenter>();
            var properties = presenter.ControllerPropertiesViewModelData;
            // Every property filled in by a live read counts as an answer and so extends the quiet
            // wait.
            properties.PropertyChanged += (sender, e) => _lastAnswer = DateTime.Now;
            _lastAnswer = DateTime.Now;
            presenter.FillControllerProperties(controller);
            // Offline controllers get no live read, so the stored values are printed at once.
            if (controller.IsOnline)
            {
                WaitQuiet();
            }

            _output.WriteLine($"Name: {properties.ControllerName}");
            _output.WriteLine($"Instance: {properties.InstanceId}");
            _output.WriteLine($"Unique id: {properties.UniqueId}");
            _output.WriteLine($"Model: {properties.ModelName}");
            _output.WriteLine($"IP address: {properties.IpAddress}");
            _output.WriteLine($"Online: {(controller.IsOnline ? "yes" : "no")}");
            // Firmware, status and software come only from the live read, so they are printed only
            // when the controller is online.
            if (controller.IsOnline)
            {
                _output.WriteLine($"Firmware: {properties.FirmwareRevision}");
                _output.WriteLine($"System status: {properties.SystemStatus}");
                _output.WriteLine($"Application software: {properties.ApplicationSoftwareVersion}");
            }
        }

        /// <summary>
        /// Loads the open project's network, as the network screen does when it opens.
        /// </summary>
        private void Load()
        {
            _networkPresenter.LoadData();
            _uiUpdated.WaitOne(AnswerMilliseconds);
        }

        private IEnumerable<ControllerViewModel> Controllers()
        {
            // Resetting to the whole network keeps the lookup independent of the last tree filter.
            _networkPresenter.SetFilter(new SingleNetworkFilter(), _subscriber);
            _uiUpdated.WaitOne(AnswerMilliseconds);
            var channels = _networkPresenter.GetData(_subscriber);
            // A plant controller repeats once per channel. Grouping by ControllerId keeps the
            // first copy, so plant 3 with channels 1 and 2 is returned once.
            return channels.Select(x => x.PlantControllerViewModel).Concat(channels.SelectMany(x => x.UnitaryControllerList))
                .GroupBy(x => x.ControllerId).Select(x => x.First());
        }

        /// <summary>
        /// The controller of the first argument as the network screen holds it (online once discovered).
        /// </summary>
        internal ControllerViewModel FindController(string[] args)
        {
            var controllerId = Shell.IntArgument(args, 0, "controllerId");
            Load();
            // Discovered controllers keep their online state here because the shared presenter
            // holds it across loads.
            var controller = Controllers().FirstOrDefault(x => x.ControllerId == controllerId);
            if (controller == null)
            {
                throw new ArgumentException($"unknown controller id {controllerId}");
            }

            return controller;
        }

        private void WaitQuiet()
        {
            // A lambda is passed rather than the value so that each check reads the latest stamp
            // written by the handlers.
            Shell.WaitQuiet(() => _lastAnswer, QuietMilliseconds, AnswerMilliseconds);
        }

        private static string Describe(ControllerViewModel controller)
        {
            // Only an empty unique id together with instance 0 counts as unmapped. An empty unique
            // id with instance 1001 still prints "unique id , mapped to 1001".
            var mapping = string.IsNullOrEmpty(controller.UniqueId) && controller.MappedDeviceInstance == 0
                ? "unmapped"
                : $"unique id {controller.UniqueId}, mapped to {controller.MappedDeviceInstance}";
            return $"{controller.ControllerId} {controller.ControllerName} instance {controller.InstanceNumber} {(controller.IsOnline ? "online" : "offline")} {mapping}";
        }

        /// <summary>
        /// An IPv4 address as its four bytes in network order, the form the BACnet start takes.
        /// </summary>
        public static uint ToAddress(string text)
        {
            IPAddress address;
            if (!IPAddress.TryParse(text, out address))
            {
                throw new ArgumentException($"'{text}' is not an IPv4 address");
            }

            return BitConverter.ToUInt32(address.GetAddressBytes(), 0);
        }
    }
}
