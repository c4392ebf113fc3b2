using System;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.Android;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.ICS.App;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The program as the start wires it, made once per test process (one database, one BACnet stack): the shared
    /// test database, BACnet on this machine over the stack stand-in and the controllers of BacnetDevices.txt, the
    /// start's container (Program.Build), and a project whose controllers are those devices.
    /// </summary>
    internal static class TestProgram
    {
        private static readonly Lazy<IInversionOfControlWrapper> _container = new Lazy<IInversionOfControlWrapper>(Start);

        /// <summary>
        /// The started program's container.
        /// </summary>
        public static IInversionOfControlWrapper Container
        {
            get { return _container.Value; }
        }

        /// <summary>
        /// The project of the network tests, the first in the database, so the open one.
        /// </summary>
        public static int ProjectId { get; private set; }

        /// <summary>
        /// Controller ids of the project by device instance: plant 3001 with one channel that holds 3002 (a type read
        /// without ReadPropertyMultiple), 3004 (a CP-VAV) and 3005 (no device answers).
        /// </summary>
        public static int PlantId { get; private set; }

        public static int Vav3002Id { get; private set; }

        public static int Vav3004Id { get; private set; }

        public static int Vav3005Id { get; private set; }

        /// <summary>
        /// How long a test waits for the answers of the simulated controllers.
        /// </summary>
        public static readonly TimeSpan Patience = TimeSpan.FromSeconds(20);

        /// <summary>
        /// Waits until the condition holds or the patience runs out; tells whether it holds.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            var end = DateTime.Now + Patience;
            while (!condition() && DateTime.Now < end)
            {
                Thread.Sleep(20);
            }

            return condition();
        }

        private static IInversionOfControlWrapper Start()
        {
            TestDatabase.Repository<Project>();
            var container = InversionOfControlWrapper.GetInstance();
            Program.RegisterPlatform(container, System.IO.Directory.CreateDirectory(TestDatabase.NewPath()).FullName);
            Program.Build();
            Assert.True(container.Create<IBacnetCommunicationInitializer>().InitializeCommunication(0x0100007F, 0x00FFFFFF, 47808));
            container.Create<IChangeTrackerSubscriber>().SubscribeChangeTracking();
            AddProject();
            return container;
        }

        private static void AddProject()
        {
            var project = new Project("Network tests", "controllers of BacnetDevices.txt", Guid.NewGuid().ToString());
            TestDatabase.Repository<Project>().Insert(project, false);
            ProjectId = project.Id;
            var subnet = new Subnet(Guid.NewGuid().ToString(), "Floor 1") { ProjectId = ProjectId };
            TestDatabase.Repository<Subnet>().Insert(subnet, false);
            PlantId = AddController("PLANT-3001", 149, 3001, 0, null, subnet.Id);
            var channel = new Channel { Guid = Guid.NewGuid().ToString(), ProjectId = ProjectId, ChannelName = "Channel 1", ControllerId = PlantId, ChannelNumber = 1 };
            TestDatabase.Repository<Channel>().Insert(channel, false);
            Vav3002Id = AddController("VAV-3002", 10, 3002, PlantId, channel.Id, subnet.Id);
            Vav3004Id = AddController("VAV-3004", 2, 3004, PlantId, channel.Id, subnet.Id);
            Vav3005Id = AddController("VAV-3005", 2, 3005, PlantId, channel.Id, subnet.Id);
        }

        private static int AddController(string name, int typeId, int instance, int plantId, int? channelId, int subnetId)
        {
            var controller = new Controller
            {
                Guid = Guid.NewGuid().ToString(),
                ProjectId = ProjectId,
                ControllerName = name,
                ControllerTypeId = typeId,
                InstanceNumber = instance,
                UniqueId = string.Empty,
                IpAddress = "127.0.0.1",
                PlantControllerId = plantId,
                ChannelId = channelId,
                SubnetId = subnetId
            };
            TestDatabase.Repository<Controller>().Insert(controller, false);
            return controller.Id;
        }
    }
}
