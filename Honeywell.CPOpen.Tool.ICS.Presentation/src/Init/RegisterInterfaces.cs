/*
 * Fills the application's inversion-of-control container in one pass inside the Initialize
 * override, mapping interfaces, open generic types and concrete view models to the classes that
 * serve them. Most entries are plain type mappings made with Register. A few go through
 * RegisterSingleton, and several objects are built on the spot and handed over with
 * RegisterInstance. Those built objects get their dependencies through Create while Initialize is
 * still running, so line order matters: each Create call can only succeed for an interface that is
 * already resolvable when that line runs.
 */
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Init;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.DAL.Database;
using Honeywell.CPOpen.Tool.ICS.Core.Coordinator;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Services;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Presenters;
using Honeywell.CPOpen.Tool.ICS.Core.Service;
using Honeywell.CPOpen.Tool.ICS.Core.Sync;
using Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.Core.Sync;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Honeywell.CPOpen.Tool.ICS.Core.Sync;
using Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler;
using Honeywell.CpOpen.Tool.ICS.Core.Coordinator;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Init
{
    /// <summary>
    /// The RegisterInterfaces will be called when application is started. 
    /// This class is used to register assemblies and instances for interfaces  
    /// </summary>
    public class RegisterInterfaces : BaseInitializer
    {
        /// <summary>
        /// This method has functionalities to register instance and assembly for given interface 
        /// </summary>
        public override void Initialize()
        {
            // Every registration and every Create call in this method goes through this one
            // wrapper object, taken once from GetInstance and kept in a local.
            IInversionOfControlWrapper containerWrapper = InversionOfControlWrapper.GetInstance();
            // The event aggregator and object extractor are constructed here and handed over as
            // ready objects, not as types for the container to build.
            containerWrapper.RegisterInstance<IEventAggregator>(new EventAggregator());
            containerWrapper.RegisterInstance<IObjectExtractor>(new ObjectExtractor());
            // Open generic registration: this one mapping covers IObjectRecycler<T> for any T and
            // resolves to ObjectRecycler<T> of the same T. It uses the singleton form rather than
            // the plain Register used for most entries.
            containerWrapper.RegisterSingleton(typeof(IObjectRecycler<>), typeof(ObjectRecycler<>));
            // A plain Register line maps an interface to a class and constructs nothing itself.
            // Constructor parameters of the mapped class are only needed once something asks the
            // container for the interface.
            containerWrapper.Register<ITransactionCoordinator, TransactionCoordinator>();                       
            containerWrapper.Register<IChangeTrackerSubscriber, ChangeTrackerSubscriber>();
            // This manager instance is later passed into ControllerSummaryCoordinator through
            // Create, so it must stay registered above that constructor call.
            containerWrapper.RegisterInstance<IOpenProjectManager>(new OpenProjectManager());
            containerWrapper.Register<IProjectService, ProjectService>();
            
            // EntityComparer is built immediately with an extractor obtained through Create. That
            // only works because IObjectExtractor was registered a few lines up. Moving this line
            // above that registration would make Create run before the mapping exists.
            containerWrapper.RegisterInstance<IEntityComparer>(new EntityComparer(containerWrapper.Create<IObjectExtractor>()));
            // ChangeTracker takes the comparer registered on the previous line, so these two lines
            // have to keep this order.
            containerWrapper.RegisterInstance<IChangeTracker>(new ChangeTracker(containerWrapper.Create<IEntityComparer>()));
            // Open generic repository mapping: a request for IRepository<T> of any entity type T
            // is served by Repository<T>.
            containerWrapper.Register(typeof(IRepository<>), typeof(Repository<>));
            // The controller, subnet and channel services registered in this block are resolved
            // eagerly by the coordinator and presenter instances further down, so they must stay
            // above those RegisterInstance lines.
            containerWrapper.Register<IUserService, UserService>();
            containerWrapper.Register<ICheckoutReasonService, CheckoutReasonService>();
            containerWrapper.Register<IPlantService, PlantService>();
            containerWrapper.Register<ISubnetService, SubnetService>();
            containerWrapper.Register<IChannelService, ChannelService>();
            containerWrapper.Register<ISegmentService, SegmentService>();
            containerWrapper.Register<ISOOService, SOOService>();
            containerWrapper.Register<IDataPointService, DataPointService>();
            containerWrapper.Register<IFunctionalCheckoutHistoryService, FunctionalCheckoutHistoryService>();
            containerWrapper.Register<IFunctionalCheckoutReasonMapperService, FunctionalCheckoutReasonMapperService>();
            containerWrapper.Register<IPointHistoryService, PointHistoryService>();
            containerWrapper.Register<IDataPointGroupService, DataPointGroupService>();
            containerWrapper.Register<IDataPointFCPositionService, DataPointFCPositionService>();
            containerWrapper.Register<IParameterPointService, ParameterPointService>();
            containerWrapper.Register<IHistoryReasonMapperService, HistoryReasonMapperService>();
            containerWrapper.Register<IInstallCheckListService, InstallCheckListService>();
            containerWrapper.Register<IOverviewDataService, OverviewDataService>();
            containerWrapper.Register<IOverviewPresenter, OverviewPresenter>();
            containerWrapper.Register<IControllerService, ControllerService>();

            // The coordinator is constructed now with six dependencies pulled through Create. The
            // controller, subnet and channel services and the open project manager come from
            // mappings above. Both BACnet handler interfaces must also be resolvable at this point
            // for their Create calls to return.
            containerWrapper.RegisterInstance<IControllerSummaryCoordinator>(new ControllerSummaryCoordinator(
                                                                                                          containerWrapper.Create<IControllerService>(),
                                                                                                          containerWrapper.Create<ISubnetService>(),
                                                                                                          containerWrapper.Create<IChannelService>(),
                                                                                                          containerWrapper.Create<IDeviceDiscoveryBacnetHandler>(),
                                                                                                          containerWrapper.Create<IControllerSummaryBacnetHandler>(),
                                                                                                          containerWrapper.Create<IOpenProjectManager>()));

            // The presenter receives the coordinator instance registered just above, which ties it
            // to that line's position. Its service arguments come from separate Create calls, not
            // from the objects held by the coordinator.
            containerWrapper.RegisterInstance<ISharedNetworkPresenter>(new SharedNetworkPresenter(
                                                                                                 containerWrapper.Create<ISubnetService>(),
                                                                                                 containerWrapper.Create<IControllerService>(),
                                                                                                 containerWrapper.Create<IControllerSummaryCoordinator>(), containerWrapper.Create<IChannelService>()));
            // Sync-side mappings. IObjectMapperForSync and IChangeTrackingService from this group
            // are later fed into ChangesetDataRetriever, so they must precede it.
            containerWrapper.Register<ICloudAdapter, CloudAdapter>();
            containerWrapper.Register<IStudioClientAdapter, StudioClientAdapter>();
            containerWrapper.Register<IChangeTrackingService, ChangeTrackingService>();
            containerWrapper.Register<IChangesetDataUpdater, ChangesetDataUpdater>();
            containerWrapper.RegisterInstance<IObjectMapperForSync>(new ObjectMapperForSync());

            // These view models are registered under their own concrete types, so callers resolve
            // them by class name. PointCheckoutBase is registered the same way.
            containerWrapper.Register<PointCheckoutBase, PointCheckoutBase>(); 
                                   containerWrapper.Register<AccPointCheckoutViewModel, AccPointCheckoutViewModel>();
            containerWrapper.Register<AiPointCheckoutViewModel, AiPointCheckoutViewModel>();
            containerWrapper.Register<AoPointCheckoutViewModel, AoPointCheckoutViewModel>();
            containerWrapper.Register<AvPointCheckoutViewModel, AvPointCheckoutViewModel>();
            containerWrapper.Register<BiPointCheckoutViewModel, BiPointCheckoutViewModel>();
            containerWrapper.Register<BoPointCheckoutViewModel, BoPointCheckoutViewModel>();
            containerWrapper.Register<BvPointCheckoutViewModel, BvPointCheckoutViewModel>();
            containerWrapper.Register<MiPointCheckoutViewModel, MiPointCheckoutViewModel>();
            containerWrapper.Register<MoPointCheckoutViewModel, MoPointCheckoutViewModel>();
            containerWrapper.Register<MvPointCheckoutViewModel, MvPointCheckoutViewModel>();
            containerWrapper.Register<ControllerPropertiesViewModel, ControllerPropertiesViewModel>();
            containerWrapper.Register<CPOStudioModel, CPOStudioModel>();
            containerWrapper.Register<SyncViewModel, SyncViewModel>();
            containerWrapper.Register<ElapsedTimeEEViewModel, ElapsedTimeEEViewModel>();
            containerWrapper.Register<ChangeOfStateCountEEViewModel, ChangeOfStateCountEEViewModel>();
            containerWrapper.Register<EventEnrollmentViewModel, EventEnrollmentViewModel>();
            // Point checkout services are keyed by the core model type argument of
            // IPointCheckoutService<T>, one mapping per point kind. This list includes Af and Bf
            // models, which have no counterpart among the view models above, so the two lists do
            // not pair one-to-one. C# namespaces are case-sensitive, so the Honeywell.CpOpen and
            // Honeywell.CPOpen roots written in this file are distinct namespaces.
            containerWrapper.Register<IPointCheckoutService<Core.Model.AccPointCheckoutCoreModel>,Core.Services.AccPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Core.Model.AfPointCheckoutCoreModel>, Core.Services.AfPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.AiPointCheckoutCoreModel>, Core.Services.AiPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Core.Model.AoPointCheckoutCoreModel>, Core.Services.AoPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Core.Model.AvPointCheckoutCoreModel>, Core.Services.AvPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Core.Model.BfPointCheckoutCoreModel>, Core.Services.BfPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.BiPointCheckoutCoreModel>, Core.Services.BiPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.BoPointCheckoutCoreModel>, Core.Services.BoPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.BvPointCheckoutCoreModel>, Core.Services.BvPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.MiPointCheckoutCoreModel>, Core.Services.MiPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.MoPointCheckoutCoreModel>, Core.Services.MoPointCheckoutService>();
            containerWrapper.Register<IPointCheckoutService<Honeywell.CpOpen.Tool.ICS.Core.Model.MvPointCheckoutCoreModel>, Core.Services.MvPointCheckoutService>();


            // Open generic entity operation handler, served for whatever entity type argument is
            // requested.
            containerWrapper.Register(typeof(IEntityOperationHandler<>), typeof(EntityOperationHandler<>));
            // Twenty-seven processor classes, one per synchronized entity kind, are all registered
            // against the single IChangesetEntityProcessor interface. How several mappings for one
            // interface are kept or returned is decided by the wrapper.
            containerWrapper.Register<IChangesetEntityProcessor, AccumulatorEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, AfEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, AiEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, AoEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, AvEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, BfEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, BiEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, BoEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, BvEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, ChannelEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, CheckoutReasonsChangesetEntityProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, CheckoutTestHistoryChangesetEntityProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, DataPointEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, DataPointGroupEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, FunctionalCheckoutHistoryEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, FunctionalCheckoutReasonMapperEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, HistoryReasonMapperChangesetEntityProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, InstallChecklistEntitychangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, MvEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, ParameterPointEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, PlantControllerEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, PlantEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, ProjectEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, SegmentEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, SOOEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, SubnetEntityChangesetProcessor>();
            containerWrapper.Register<IChangesetEntityProcessor, UnitaryControllerEntityChangesetProcessor>();

            // The retriever is built immediately from the sync object mapper, the change tracking
            // service and the project service. All three are registered above, so this line must
            // stay below them.
            containerWrapper.RegisterInstance<IChangesetDataRetriever>(new ChangesetDataRetriever(containerWrapper.Create<IObjectMapperForSync>(),
                                                                                                containerWrapper.Create<IChangeTrackingService>(),
                                                                                                containerWrapper.Create<IProjectService>()));
            // The cloud sync and sync coordinators and presenters are registered as singletons
            // through the Type-argument overload.
            containerWrapper.RegisterSingleton(typeof(ICloudSyncCoordinator), typeof(CloudSyncCoordinator));
            containerWrapper.RegisterSingleton(typeof(ICloudSyncPresenter), typeof(CloudSyncPresenter));
            containerWrapper.RegisterSingleton(typeof(ISyncCoordinator), typeof(SyncCoordinator));
            containerWrapper.RegisterSingleton(typeof(ISyncPresenter), typeof(SyncPresenter));
            // The BACnet point checkout handler is registered directly before the updater that
            // pulls it through Create on the next line.
            containerWrapper.Register<IPointCheckoutBacnetHandler, PointCheckoutBacnetHandler>();
            // The updater is built now with that handler and registered under its concrete class
            // rather than an interface.
            containerWrapper.RegisterInstance<PointPropertiesUpdaterToController>(new PointPropertiesUpdaterToController(containerWrapper.Create<IPointCheckoutBacnetHandler>()));
            containerWrapper.RegisterInstance<PointPropertiesUpdaterToController>(new PointPropertiesUpdaterToController(containerWrapper.Create<IPointCheckoutBacnetHandler>()));
            // These open generic updater, helper and coordinator types are mapped onto themselves
            // or their generic implementations, one closed type per point model requested.
            containerWrapper.Register(typeof(PointPropertiesUpdaterToDatabase<>), typeof(PointPropertiesUpdaterToDatabase<>));
            containerWrapper.Register(typeof(PointPropertiesUpdaterToBoth<>), typeof(PointPropertiesUpdaterToBoth<>));
            containerWrapper.Register(typeof(IPointCheckoutUpdateHelper<>), typeof(PointCheckoutUpdateHelper<>));
            containerWrapper.Register(typeof(IPointCheckoutCoordinator<>), typeof(PointCheckoutCoordinator<>));
            containerWrapper.Register(typeof(IEventEnrollmentCoordinator<>), typeof(EventEnrollmentCoordinator<>));
            // Checkout presenters are keyed by the view model type argument of
            // IPointCheckoutPresenter<T>. Each maps one view model registered above to its
            // presenter class.
            containerWrapper.Register<IPointCheckoutPresenter<AccPointCheckoutViewModel>, AccPointCheckoutPresenter>();
            containerWrapper.Register<IPointCheckoutPresenter<AiPointCheckoutViewModel>, AiPointCheckoutPresenter>();
            containerWrapper.Register<IPointCheckoutPresenter<AoPointCheckoutViewModel>, AoPointCheckoutPresenter>();
            containerWrapper.Register<IPointCheckoutPresenter<AvPointCheckoutViewModel>, AvPointCheckoutPresenter>();
            containerWrapper.Register<IPointCheckoutPresenter<BiPointCheckoutViewModel>, BiPointCheckoutPresenter>();
            containerWrapper.Register<IPointCheckoutPresenter<BoPointCheckoutViewModel>, BoPointCheckoutPresenter>();
            containerWrapper.Register<IPointCheckoutPresenter<BvPointCheckoutViewModel>, BvPointCheckoutPresenter>();
            containerWrapper.Register<IPointCheckoutPresenter<MiPointCheckoutViewModel>, MiPointCheckoutPresenter>();
            containerWrapper.Register<IPointCheckoutPresenter<MoPointCheckoutViewModel>, MoPointCheckoutPresenter>();
            containerWrapper.Register<IPointCheckoutPresenter<MvPointCheckoutViewModel>, MvPointCheckoutPresenter>();
            // Event enrollment presenters follow the same keying by view model type.
            containerWrapper.Register<IEventEnrollmentPresenter<ElapsedTimeEEViewModel>, ElapsedTimeEEPresenter>();
            containerWrapper.Register<IEventEnrollmentPresenter<ChangeOfStateCountEEViewModel>, ChangeOfStateCountEEPresenter>();
            containerWrapper.Register<IEventEnrollmentPresenter<EventEnrollmentViewModel>, EventEnrollmentPresenter>();
            containerWrapper.Register<IPointSummaryCoordinator, PointSummaryCoordinator>();
            containerWrapper.Register<IPointSummaryPresenter, PointSummaryPresenter>();
            containerWrapper.Register<INetworkPresenter, NetworkPresenter>();
            containerWrapper.Register<IControllerPropertiesCoordinator, ControllerPropertiesCoordinator>();
            containerWrapper.Register<IControllerPropertiesPresenter, ControllerPropertiesPresenter>();
            containerWrapper.Register<IBinaryImportPresenter, BinaryImportPresenter>();

            // This presenter is constructed with the same coordinator object registered earlier
            // through RegisterInstance, so it depends on that line running first.
            containerWrapper.RegisterInstance<IUnmappedControllerPresenter>(new UnmappedControllerPresenter(containerWrapper.Create<IControllerSummaryCoordinator>()));
            
            // The functional checkout point summary coordinator is registered ahead of the input
            // and output summary presenters that follow.
            containerWrapper.Register<IFCPointSummaryCoordinator, FCPointSummaryCoordinator>();

            containerWrapper.Register<IFCInputPointSummaryPresenter, FCInputPointSummaryPresenter>();

            containerWrapper.Register<IFCOutputPointSummaryPresenter, FCOutputPointSummaryPresenter>();


           containerWrapper.Register<IEulaPresenter, EulaPresenter>();
            // The downloader coordinator is constructed now from two BACnet handler interfaces and
            // the controller service registered earlier. Each of the three must be resolvable when
            // this line runs.
            containerWrapper.RegisterInstance<IApplicationDownloaderCoordinator>(new ApplicationDownloaderCoordinator(
                                                                                                          containerWrapper.Create<IApplicationDownloaderBacnetHandler>(),
                                                                                                          containerWrapper.Create<IDeviceDiscoveryBacnetHandler>(),
                                                                                                          containerWrapper.Create<IControllerService>()));
            // The queued processor factory interface is written with its full namespace, since no
            // using directive in this file covers it. It has to be resolvable here because Create
            // runs immediately while the presenter is constructed.
            containerWrapper.RegisterInstance<IApplicationDownloaderPresenter>(new ApplicationDownloaderPresenter(containerWrapper.Create<Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.IQueuedProcessorfactory>()));
            }
    }
}
