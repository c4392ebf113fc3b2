using System;
using System.IO;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.Android;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Init;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler;
using Honeywell.CpOpen.Tool.ICS.Core.Coordinator;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Init;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Service;
using Honeywell.CPOpen.Tool.ICS.DAL.Database;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.Core.Sync;
using Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter;
using Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Init;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Presenters;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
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

            var initializer = new Initializer();
            initializer.Add(new RegisterLogger());
            initializer.Add(new RegisterDataBaseInterfaces());
            initializer.Add(new BacnetInitializer());
            initializer.Initialize();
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
            RegisterPresenters(container);
            var shell = new Shell(Console.Out);
            EulaCommands.Add(shell, container, Console.Out);
            NetworkCommands.Add(shell, container, settings, Console.Out);
            OverviewCommands.Add(shell, container, Console.Out);
            SyncCommands.Add(shell, container, settings, Console.Out);
            CloudCommands.Add(shell, container, settings, Console.Out);
            PointCommands.Add(shell, container, Console.Out);
            ApplicationDownloadCommands.Add(shell, container, Console.Out);
            FunctionalCheckoutCommands.Add(shell, container, Console.Out);
            CheckoutCommands.Add(shell, container, Console.Out);
            BinaryMultistateCommands.Add(shell, container, Console.Out);
            shell.Run(Console.In);
            Logger.Info("Start", () => "Stopped");
            System.Threading.Thread.Sleep(500);
            return 0;
        }

        /// <summary>
        /// Registers what the platform hands in on a device; the console has no UI thread, so the screens' UI work
        /// runs one piece at a time on the thread that hands it over.
        /// </summary>
        private static void RegisterPlatform(IInversionOfControlWrapper container, string storage)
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
        /// The services and presenters of the jobs the start offers, as 006's RegisterInterfaces registers them
        /// (those lines, in its order); that step registers the whole Core layer and joins the start once all of it
        /// is in the build.
        /// </summary>
        public static void RegisterPresenters(IInversionOfControlWrapper container)
        {
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<IObjectExtractor>(new ObjectExtractor());
            container.RegisterSingleton(typeof(IObjectRecycler<>), typeof(ObjectRecycler<>));
            container.Register<ITransactionCoordinator, TransactionCoordinator>();
            container.Register<IChangeTrackerSubscriber, ChangeTrackerSubscriber>();
            container.RegisterInstance<IOpenProjectManager>(new OpenProjectManager());
            container.Register<IProjectService, ProjectService>();
            container.RegisterInstance<IEntityComparer>(new EntityComparer(container.Create<IObjectExtractor>()));
            container.RegisterInstance<IChangeTracker>(new ChangeTracker(container.Create<IEntityComparer>()));
            container.Register(typeof(IRepository<>), typeof(Repository<>));
            container.Register<ICheckoutReasonService, CheckoutReasonService>();
            container.Register<IPlantService, PlantService>();
            container.Register<ISubnetService, SubnetService>();
            container.Register<IChannelService, ChannelService>();
            container.Register<IDataPointService, DataPointService>();
            container.Register<IPointHistoryService, PointHistoryService>();
            container.Register<IDataPointGroupService, DataPointGroupService>();
            container.Register<IDataPointFCPositionService, DataPointFCPositionService>();
            container.Register<IParameterPointService, ParameterPointService>();
            container.Register<IHistoryReasonMapperService, HistoryReasonMapperService>();
            container.Register<IOverviewDataService, OverviewDataService>();
            container.Register<IOverviewPresenter, OverviewPresenter>();
            container.Register<IControllerService, ControllerService>();
            container.RegisterInstance<IControllerSummaryCoordinator>(new ControllerSummaryCoordinator(
                container.Create<IControllerService>(),
                container.Create<ISubnetService>(),
                container.Create<IChannelService>(),
                container.Create<IDeviceDiscoveryBacnetHandler>(),
                container.Create<IControllerSummaryBacnetHandler>(),
                container.Create<IOpenProjectManager>()));
            container.RegisterInstance<ISharedNetworkPresenter>(new SharedNetworkPresenter(
                container.Create<ISubnetService>(),
                container.Create<IControllerService>(),
                container.Create<IControllerSummaryCoordinator>(), container.Create<IChannelService>()));
            container.Register<ICloudAdapter, CloudAdapter>();
            container.Register<IStudioClientAdapter, StudioClientAdapter>();
            container.Register<IChangeTrackingService, ChangeTrackingService>();
            container.Register<IChangesetDataUpdater, ChangesetDataUpdater>();
            container.RegisterInstance<IObjectMapperForSync>(new ObjectMapperForSync());
            container.Register<AccPointCheckoutViewModel, AccPointCheckoutViewModel>();
            container.Register<AiPointCheckoutViewModel, AiPointCheckoutViewModel>();
            container.Register<AoPointCheckoutViewModel, AoPointCheckoutViewModel>();
            container.Register<AvPointCheckoutViewModel, AvPointCheckoutViewModel>();
            container.Register<BiPointCheckoutViewModel, BiPointCheckoutViewModel>();
            container.Register<BoPointCheckoutViewModel, BoPointCheckoutViewModel>();
            container.Register<BvPointCheckoutViewModel, BvPointCheckoutViewModel>();
            container.Register<MiPointCheckoutViewModel, MiPointCheckoutViewModel>();
            container.Register<MoPointCheckoutViewModel, MoPointCheckoutViewModel>();
            container.Register<MvPointCheckoutViewModel, MvPointCheckoutViewModel>();
            container.Register<ControllerPropertiesViewModel, ControllerPropertiesViewModel>();
            container.Register<SyncViewModel, SyncViewModel>();
            container.Register<ElapsedTimeEEViewModel, ElapsedTimeEEViewModel>();
            container.Register<ChangeOfStateCountEEViewModel, ChangeOfStateCountEEViewModel>();
            container.Register<EventEnrollmentViewModel, EventEnrollmentViewModel>();
            container.Register<IPointCheckoutService<Core.Model.AccPointCheckoutCoreModel>, Core.Services.AccPointCheckoutService>();
            container.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.AiPointCheckoutCoreModel>, Core.Services.AiPointCheckoutService>();
            container.Register<IPointCheckoutService<Core.Model.AoPointCheckoutCoreModel>, Core.Services.AoPointCheckoutService>();
            container.Register<IPointCheckoutService<Core.Model.AvPointCheckoutCoreModel>, Core.Services.AvPointCheckoutService>();
            container.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.BiPointCheckoutCoreModel>, Core.Services.BiPointCheckoutService>();
            container.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.BoPointCheckoutCoreModel>, Core.Services.BoPointCheckoutService>();
            container.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.BvPointCheckoutCoreModel>, Core.Services.BvPointCheckoutService>();
            container.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.MiPointCheckoutCoreModel>, Core.Services.MiPointCheckoutService>();
            container.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.MoPointCheckoutCoreModel>, Core.Services.MoPointCheckoutService>();
            container.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.MvPointCheckoutCoreModel>, Core.Services.MvPointCheckoutService>();
            container.Register(typeof(IEntityOperationHandler<>), typeof(EntityOperationHandler<>));
            container.Register<IChangesetEntityProcessor, AccumulatorEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, AfEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, AiEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, AoEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, AvEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, BfEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, BiEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, BoEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, BvEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, ChannelEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, CheckoutReasonsChangesetEntityProcessor>();
            container.Register<IChangesetEntityProcessor, CheckoutTestHistoryChangesetEntityProcessor>();
            container.Register<IChangesetEntityProcessor, DataPointEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, DataPointGroupEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, FunctionalCheckoutHistoryEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, FunctionalCheckoutReasonMapperEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, HistoryReasonMapperChangesetEntityProcessor>();
            container.Register<IChangesetEntityProcessor, InstallChecklistEntitychangesetProcessor>();
            container.Register<IChangesetEntityProcessor, MvEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, ParameterPointEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, PlantControllerEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, PlantEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, ProjectEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, SegmentEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, SOOEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, SubnetEntityChangesetProcessor>();
            container.Register<IChangesetEntityProcessor, UnitaryControllerEntityChangesetProcessor>();
            container.RegisterInstance<IChangesetDataRetriever>(new ChangesetDataRetriever(container.Create<IObjectMapperForSync>(),
                container.Create<IChangeTrackingService>(),
                container.Create<IProjectService>()));
            container.RegisterSingleton(typeof(ICloudSyncCoordinator), typeof(CloudSyncCoordinator));
            container.RegisterSingleton(typeof(ICloudSyncPresenter), typeof(CloudSyncPresenter));
            container.RegisterSingleton(typeof(ISyncCoordinator), typeof(SyncCoordinator));
            container.RegisterSingleton(typeof(ISyncPresenter), typeof(SyncPresenter));
            container.Register<IPointCheckoutBacnetHandler, PointCheckoutBacnetHandler>();
            container.RegisterInstance<PointPropertiesUpdaterToController>(new PointPropertiesUpdaterToController(container.Create<IPointCheckoutBacnetHandler>()));
            container.Register(typeof(PointPropertiesUpdaterToDatabase<>), typeof(PointPropertiesUpdaterToDatabase<>));
            container.Register(typeof(PointPropertiesUpdaterToBoth<>), typeof(PointPropertiesUpdaterToBoth<>));
            container.Register(typeof(IPointCheckoutUpdateHelper<>), typeof(PointCheckoutUpdateHelper<>));
            container.Register(typeof(IPointCheckoutCoordinator<>), typeof(PointCheckoutCoordinator<>));
            container.Register(typeof(IEventEnrollmentCoordinator<>), typeof(EventEnrollmentCoordinator<>));
            container.Register<IPointCheckoutPresenter<AccPointCheckoutViewModel>, AccPointCheckoutPresenter>();
            container.Register<IPointCheckoutPresenter<AiPointCheckoutViewModel>, AiPointCheckoutPresenter>();
            container.Register<IPointCheckoutPresenter<AoPointCheckoutViewModel>, AoPointCheckoutPresenter>();
            container.Register<IPointCheckoutPresenter<AvPointCheckoutViewModel>, AvPointCheckoutPresenter>();
            container.Register<IPointCheckoutPresenter<BiPointCheckoutViewModel>, BiPointCheckoutPresenter>();
            container.Register<IPointCheckoutPresenter<BoPointCheckoutViewModel>, BoPointCheckoutPresenter>();
            container.Register<IPointCheckoutPresenter<BvPointCheckoutViewModel>, BvPointCheckoutPresenter>();
            container.Register<IPointCheckoutPresenter<MiPointCheckoutViewModel>, MiPointCheckoutPresenter>();
            container.Register<IPointCheckoutPresenter<MoPointCheckoutViewModel>, MoPointCheckoutPresenter>();
            container.Register<IPointCheckoutPresenter<MvPointCheckoutViewModel>, MvPointCheckoutPresenter>();
            container.Register<IEventEnrollmentPresenter<ElapsedTimeEEViewModel>, ElapsedTimeEEPresenter>();
            container.Register<IEventEnrollmentPresenter<ChangeOfStateCountEEViewModel>, ChangeOfStateCountEEPresenter>();
            container.Register<IEventEnrollmentPresenter<EventEnrollmentViewModel>, EventEnrollmentPresenter>();
            container.Register<IPointSummaryCoordinator, PointSummaryCoordinator>();
            container.Register<IPointSummaryPresenter, PointSummaryPresenter>();
            container.Register<INetworkPresenter, NetworkPresenter>();
            container.Register<IControllerPropertiesCoordinator, ControllerPropertiesCoordinator>();
            container.Register<IControllerPropertiesPresenter, ControllerPropertiesPresenter>();
            container.Register<IBinaryImportPresenter, BinaryImportPresenter>();
            container.RegisterInstance<IUnmappedControllerPresenter>(new UnmappedControllerPresenter(container.Create<IControllerSummaryCoordinator>()));
            container.Register<IFCPointSummaryCoordinator, FCPointSummaryCoordinator>();
            container.Register<IFCInputPointSummaryPresenter, FCInputPointSummaryPresenter>();
            container.Register<IFCOutputPointSummaryPresenter, FCOutputPointSummaryPresenter>();
            container.Register<IEulaPresenter, EulaPresenter>();
            container.RegisterInstance<IApplicationDownloaderCoordinator>(new ApplicationDownloaderCoordinator(
                container.Create<IApplicationDownloaderBacnetHandler>(),
                container.Create<IDeviceDiscoveryBacnetHandler>(),
                container.Create<IControllerService>()));
            container.RegisterInstance<IApplicationDownloaderPresenter>(new ApplicationDownloaderPresenter(container.Create<IQueuedProcessorfactory>()));

            // The host starts recording local changes, which the sync export sends.
            container.Create<IChangeTrackerSubscriber>().SubscribeChangeTracking();
        }
    }
}
