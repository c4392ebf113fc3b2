using System;
using System.IO;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.Android;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Init;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Init;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Init;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using SQLite.Net.Interop;
using SQLite.Net.Platform.Generic;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The start: does the host's part of the device (settings, platform services, start-up steps), then
    /// reads typed commands.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts the program; the optional argument is the path of the settings file.
        /// </summary>
        public static int Main(string[] args)
        {
            var settings = new Settings(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings"));
            var storage = settings.GetPath("storage", settings.Folder);
            Directory.CreateDirectory(storage);

            var container = InversionOfControlWrapper.GetInstance();
            RegisterPlatform(container, storage);

            Build();
            FileLogger.SetLogLevel(int.Parse(settings.Get("loglevel", "4")));
            Logger.Info("Start", () => $"Started with settings from {settings.Folder}");
            var database = settings.GetPath("database", storage);
            if (!container.Create<IDatabaseSetupHandler>().Initialise(database))
            {
                Console.Error.WriteLine($"The database {database} could not be set up; the log says why.");
                System.Threading.Thread.Sleep(500);
                return 1;
            }

            StartBacnet(container, settings);

            // The host starts recording local changes, which the sync export sends.
            container.Create<IChangeTrackerSubscriber>().SubscribeChangeTracking();
            var shell = new Shell(Console.Out);
            EulaCommands.Add(shell, container, Console.Out);
            var network = NetworkCommands.Add(shell, container, settings, Console.Out);
            OverviewCommands.Add(shell, container, Console.Out);
            SyncCommands.Add(shell, container, settings, Console.Out);
            CloudCommands.Add(shell, container, settings, Console.Out);
            PointCommands.Add(shell, container, network, Console.Out);
            ApplicationDownloadCommands.Add(shell, container, Console.Out);
            FunctionalCheckoutCommands.Add(shell, container, network, Console.Out);
            CheckoutCommands.Add(shell, container, Console.Out);
            shell.Run(Console.In);
            Logger.Info("Start", () => "Stopped");
            System.Threading.Thread.Sleep(500);
            return 0;
        }

        /// <summary>
        /// Registers what the platform hands in on a device; the console has no UI thread, so the screens' UI work
        /// runs one piece at a time on the thread that hands it over.
        /// </summary>
        public static void RegisterPlatform(IInversionOfControlWrapper container, string storage)
        {
            var uiThread = new object();
            UITaskExecutor.SetDispatcher(action =>
            {
                lock (uiThread)
                {
                    action();
                }
            });
            container.RegisterInstance<IFileManager>(new FileManager(storage));
            container.RegisterInstance<IUserPreferences>(new UserPreferences(Path.Combine(storage, "preferences")));
            var platform = new SQLitePlatformGeneric();
            container.RegisterInstance<ISQLitePlatform>(platform);
            container.RegisterInstance<IDatabaseContext>(new DatabaseContext(platform));
            container.RegisterInstance<IBacnetStackWrapper>(new BacnetStackWrapper());
        }

        /// <summary>
        /// Starts BACnet communication on the settings' local address, mask and UDP port (addresses as
        /// their four bytes in network order).
        /// </summary>
        private static void StartBacnet(IInversionOfControlWrapper container, Settings settings)
        {
            var ipAddress = NetworkCommands.ToAddress(settings.Get("bacnet.ip"));
            var subnetMask = NetworkCommands.ToAddress(settings.Get("bacnet.mask"));
            var port = ushort.Parse(settings.Get("bacnet.port"));
            container.Create<IBacnetCommunicationInitializer>().InitializeCommunication(ipAddress, subnetMask, port);
            Logger.Info("Start", () => $"BACnet started on {settings.Get("bacnet.ip")}:{port}");
        }

        /// <summary>
        /// Builds the container through the project's own start-up steps, as the app does: the logger, the database
        /// dependencies, the BACnet framework, and then the common dependencies, which take the framework's handlers.
        /// </summary>
        public static void Build()
        {
            var builder = new ApplicationBuilderBase();
            var initializer = new Initializer();
            builder.BuildLogger(initializer);
            builder.BuildDatabaseDependencies(initializer);
            initializer.Add(new BacnetInitializer());
            builder.BuildCommonDependencies(initializer);
            initializer.Initialize();
        }
    }
}
