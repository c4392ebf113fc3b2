/*
 * Serves the network screen in two ways: discovery through the BACnet handlers, and the project's
 * tree of plant controllers, channels and unitary controllers read from the services. Each I-Am
 * arrives in OnIamReceived, which records the time of the last I-Am and raises
 * IamResponseReceived. The blocking Discover polls that time to tell when answers have stopped.
 * While DiscoverOnlineControllers has set a controller type, each I-Am also starts a read of the
 * device's name and model. These answers are gathered per instance until complete, then reported
 * if the device has that type and is not in the open project. Discover and DiscoverRange clear the
 * type, which ends the scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using BacnetProperty = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects.BacnetProperty;
using BacnetPropertyType = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetPropertyType;
using BacnetReadWriteRequestCallBackData = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetReadWriteRequestCallBackData;
using DeviceDiscoveryResponse = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.DeviceDiscoveryResponse;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// The network screen's work: discovery through the BACnet handlers and the project's controller tree from the
    /// database.
    /// </summary>
    public class ControllerSummaryCoordinator : IControllerSummaryCoordinator
    {
        /// <summary>
        /// A discovery of all devices ends when no I-Am has come for this long.
        /// </summary>
        private const int DiscoveryQuietMilliseconds = 500;

        /// <summary>
        /// A discovery of all devices ends at the latest after this long.
        /// </summary>
        private const int DiscoveryMaxMilliseconds = 5000;

        /// <summary>
        /// The model name gives the device's controller type, and the object name becomes the
        /// reported controller name. Gathering answers for a device waits until both ids are in.
        /// </summary>
        private static readonly uint[] OnlineControllerProperties =
        {
            (uint) BacnetPropertyType.ObjectName,
            (uint) BacnetPropertyType.ModelName
        };

        private readonly IControllerService _controllerService;

        private readonly ISubnetService _subnetService;

        private readonly IChannelService _channelService;

        private readonly IDeviceDiscoveryBacnetHandler _deviceDiscoveryBacnetHandler;

        private readonly IControllerSummaryBacnetHandler _controllerSummaryBacnetHandler;

        private readonly IOpenProjectManager _openProjectManager;

        /// <summary>
        /// Written on each I-Am and read by Discover's wait loop.
        /// </summary>
        private DateTime _lastIam;

        /// <summary>
        /// Non-null only while an online scan is running.
        /// </summary>
        private DbControllerType? _onlineControllerType;

        /// <summary>
        /// Holds the answers read so far for each device instance during an online scan. An entry
        /// is removed once both properties are in, and the whole map is cleared when a new scan
        /// starts. Every access locks the dictionary itself.
        /// </summary>
        private readonly Dictionary<uint, List<BacnetProperty>> _onlineControllerProperties = new Dictionary<uint, List<BacnetProperty>>();

        public ControllerSummaryCoordinator(IControllerService controllerService, ISubnetService subnetService,
            IChannelService channelService, IDeviceDiscoveryBacnetHandler deviceDiscoveryBacnetHandler,
            IControllerSummaryBacnetHandler controllerSummaryBacnetHandler, IOpenProjectManager openProjectManager)
        {
            _controllerService = controllerService;
            _subnetService = subnetService;
            _channelService = channelService;
            _deviceDiscoveryBacnetHandler = deviceDiscoveryBacnetHandler;
            _controllerSummaryBacnetHandler = controllerSummaryBacnetHandler;
            _openProjectManager = openProjectManager;
            // Every I-Am from the discovery handler comes to OnIamReceived, whichever discovery
            // sent the Who-Is.
            _deviceDiscoveryBacnetHandler.IamReceived += OnIamReceived;
        }

        public event EventHandler<EventArgs<int>> IamResponseReceived;

        public event EventHandler<EventArgs<ControllerCoreModel>> DevicePropertyReceived;

        /// <summary>
        /// Sends a Who-Is to every device and waits until the I-Ams stop coming.
        /// </summary>
        public List<int> Discover()
        {
            // Clearing the type ends any online scan, so the I-Ams of this discovery start no
            // property reads.
            _onlineControllerType = null;
            // Setting the time here makes the quiet period count from the Who-Is, so a network
            // with no devices ends after about 500 ms.
            _lastIam = DateTime.Now;
            var start = _lastIam;
            _deviceDiscoveryBacnetHandler.DiscoverAll();
            // Loops while the last I-Am is under 500 ms old and the discovery is under 5000 ms
            // old. For example, I-Ams at 100 ms and 300 ms end the wait at about 800 ms, while a
            // steady stream of I-Ams is cut off at 5000 ms. Polling every 50 ms can make the end
            // up to that much later.
            while ((DateTime.Now - _lastIam).TotalMilliseconds < DiscoveryQuietMilliseconds &&
                   (DateTime.Now - start).TotalMilliseconds < DiscoveryMaxMilliseconds)
            {
                Thread.Sleep(50);
            }

            // Returns the discovery handler's whole set, which still holds answers from earlier
            // discoveries unless it was cleared.
            return _deviceDiscoveryBacnetHandler.GetDiscoveredDevices().Select(x => (int) x).ToList();
        }

        public void DiscoverRange(uint minInstance, uint maxInstance)
        {
            // Unlike Discover, this returns at once, and the answers arrive through
            // IamResponseReceived.
            _onlineControllerType = null;
            _deviceDiscoveryBacnetHandler.DiscoverRange(minInstance, maxInstance);
        }

        public void ClearDiscoveredControllersCache()
        {
            // Forgets the devices on both levels: the discovery handler's set of instances and the
            // communication layer's cache.
            _deviceDiscoveryBacnetHandler.ClearDiscoveredDevices();
            _controllerSummaryBacnetHandler.ClearDevicesCache();
        }

        public OperationResult Reconnect(uint ipAddress, uint subnetMask, ushort port)
        {
            return new OperationResult { IsCompleted = _controllerSummaryBacnetHandler.Reconnect(ipAddress, subnetMask, port) };
        }

        public void SetRpmFlag(int controllerTypeId, int instanceNumber)
        {
            // Types known to support ReadPropertyMultiple set the flag directly. For any other
            // type, the flag is read from the controller.
            _controllerSummaryBacnetHandler.SetRpmFlag((uint) instanceNumber,
                ControllerTypeMapperHelper.IsRpmSupported((DbControllerType) controllerTypeId));
        }

        public NetworkCoreModel GetNetworkViewData(int projectId, List<int?> subnetIds, List<int> plantControllerIds)
        {
            // The first query takes the project's controllers within the given subnets and ids.
            // The ids it finds then select the channels, and the unitary controllers whose plant
            // controller is among them.
            var plantControllers = _controllerService.GetFiltered(new ControllerSearchParameters
            {
                ProjectId = projectId,
                SubnetIds = subnetIds,
                ControllerIds = plantControllerIds,
                PlantControllerIds = new List<int> { -1 }
            }).ToList();
            var ids = plantControllers.Select(x => x.Id).ToList();
            return new NetworkCoreModel
            {
                ListOfPlantControllerCoreModels = plantControllers,
                ListOfChannelCoreModels = _channelService.GetChannelsByControllerIds(ids).ToList(),
                ListOfUnitaryControllers = _controllerService.GetFiltered(new ControllerSearchParameters
                {
                    ProjectId = projectId,
                    PlantControllerIds = ids
                }).ToList()
            };
        }

        /// <summary>
        /// Restarts communication on the interface, then asks every device for its name and model; each device of
        /// the type whose instance no controller of the open project has is reported by
        /// <see cref="DevicePropertyReceived"/>. The scan goes on until the next discovery of the network screen.
        /// </summary>
        public OperationResult DiscoverOnlineControllers(uint ipAddress, uint subnetMask, ushort port, DbControllerType controllerType)
        {
            // If restarting communication fails, the failed result is returned and no scan starts.
            var result = Reconnect(ipAddress, subnetMask, port);
            if (!result.IsCompleted)
            {
                return result;
            }

            // Answers gathered in an earlier scan are dropped so they cannot complete a device in
            // this one.
            lock (_onlineControllerProperties)
            {
                _onlineControllerProperties.Clear();
            }

            // The type is set before the Who-Is goes out, so each I-Am of this discovery starts a
            // property read.
            _onlineControllerType = controllerType;
            ClearDiscoveredControllersCache();
            _deviceDiscoveryBacnetHandler.DiscoverAll();
            return result;
        }

        private void OnIamReceived(object sender, DeviceDiscoveryResponse response)
        {
            // Restarts Discover's quiet period.
            _lastIam = DateTime.Now;
            IamResponseReceived?.Invoke(this, new EventArgs<int>((int) response.InstanceId));
            // Read once into a local, so this device's reply is checked against the type in force
            // when its I-Am came, even if a later discovery clears it.
            var controllerType = _onlineControllerType;
            if (controllerType != null)
            {
                // The reply callback carries the instance and type captured here. The returned
                // request ids are not kept.
                _controllerSummaryBacnetHandler.ReadDeviceProperties(response.InstanceId, OnlineControllerProperties,
                    data => OnOnlineControllerPropertiesRead(response.InstanceId, controllerType.Value, data));
            }
        }

        /// <summary>
        /// Gathers a device's answers (ReadProperty brings one property a callback) until both properties are in.
        /// </summary>
        private void OnOnlineControllerPropertiesRead(uint instance, DbControllerType controllerType, BacnetReadWriteRequestCallBackData data)
        {
            List<BacnetProperty> properties;
            lock (_onlineControllerProperties)
            {
                // The first answer for an instance creates its list, and later answers are added
                // to it.
                if (!_onlineControllerProperties.TryGetValue(instance, out properties))
                {
                    properties = new List<BacnetProperty>();
                    _onlineControllerProperties.Add(instance, properties);
                }

                properties.AddRange(data.BacnetProperties ?? new List<BacnetProperty>());
                // Returns while either property id is still missing from the gathered answers,
                // whether it came back as a value or as an error. For example, after an answer
                // carrying only ObjectName, ModelName is missing, so the method returns, and the
                // next answer completes the entry.
                if (OnlineControllerProperties.Any(id => properties.All(x => x.PropertyId != id)))
                {
                    return;
                }

                // Removing the entry lets a later I-Am of the same device start a fresh gathering.
                _onlineControllerProperties.Remove(instance);
            }

            // Answers in error give null. A missing name still lets the device be reported with a
            // null name, but a missing model name stops it at the next check.
            var name = properties.FirstOrDefault(x => !x.IsError && x.PropertyId == (uint) BacnetPropertyType.ObjectName)?.Value;
            var modelName = properties.FirstOrDefault(x => !x.IsError && x.PropertyId == (uint) BacnetPropertyType.ModelName)?.Value;
            // The model name is mapped to a controller type and then to a database type, and
            // devices of any other type are ignored.
            if (modelName == null ||
                ControllerTypeMapperHelper.GetDbControllerType(ControllerTypeMapperHelper.GetControllerType(modelName)) != controllerType)
            {
                return;
            }

            // Skips devices whose instance number a controller of the open project already has.
            // The project's controllers are queried again for each completed device.
            var projectId = _openProjectManager.GetOpenProjectId();
            if (_controllerService.GetFiltered(new ControllerSearchParameters { ProjectId = projectId })
                .Any(x => x.InstanceNumber == instance))
            {
                return;
            }

            Logger.Info("Discover", () => $"Online controller {instance} of type {controllerType} is not in the project");
            // Only devices that pass every check are raised, marked online and given the scan's
            // controller type.
            DevicePropertyReceived?.Invoke(this, new EventArgs<ControllerCoreModel>(new ControllerCoreModel
            {
                ControllerName = name,
                InstanceNumber = (int) instance,
                ControllerTypeId = (int) controllerType,
                IsOnline = true
            }));
        }
    }
}
