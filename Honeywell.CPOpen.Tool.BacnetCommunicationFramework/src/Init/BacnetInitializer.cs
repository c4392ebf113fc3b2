/*
 * Wires the BACnet communication framework into the shared inversion-of-control container when the
 * initializer runs. Every registration happens in one private method that obtains the container
 * and fills it in dependency order. Some entries only map an interface to an implementation type,
 * while others construct an object on the spot from dependencies that `Create` resolves from
 * entries made earlier in the same method. Because of that, the order of the statements is part of
 * the wiring: a constructor call can only resolve what has already been registered.
 * `IBacnetStackWrapper` is never registered here, so the container must already be able to resolve
 * it before `Initialize` is called.
 */
#region Using Directives

using System.IO;

using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Core.Init;

using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketEncoders; 
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.BacnetPacketDecoders;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Response;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.EventBroker;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.Android;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.WriteBacnetProperty;
using Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;

using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Applications;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis; 
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.BacnetObjectDetailsFillers;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.InternalOperations;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileUploader;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.ObjectCreators;
#endregion Using Directives

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Init
{
    /// <summary>
    /// Bacnet initializer responsible for wiring up the classes used for bacnet communication
    /// </summary>
    public class BacnetInitializer : BaseInitializer
    {
        /// <summary>
        /// Initialize method responsible for wiring up the classes used for bacnet communication
        /// </summary>
        public override void Initialize()
        {
            // The `BaseInitializer` hook does nothing but this one call, so all of the framework's
            // wiring lives in the method below.
            this.RegisterBacnetCommunicationInterfaces();      
        }

        /// <summary>
        /// RegisterInterfaces
        /// </summary>
        private void RegisterBacnetCommunicationInterfaces()
        { 
            #region Reg ICS Interfaces 
            // Every registration and every `Create` call below goes through this one container
            // object, which is what lets later constructors receive objects registered a few lines
            // earlier.
            IInversionOfControlWrapper instance = InversionOfControlWrapper.GetInstance();

            // Eight response decoders share this one interface. This method never resolves them,
            // so it does not show how they are chosen.
            instance.Register<IReadPropertyResponseDecodeCoordinator, FileReadAckDecoder>();
            instance.Register<IReadPropertyResponseDecodeCoordinator, DecodeEventInformtion>();
            instance.Register<IReadPropertyResponseDecodeCoordinator, DecodeAlarmInformation>();
            instance.Register<IReadPropertyResponseDecodeCoordinator, ObjectCreateAckDecoder>();
            instance.Register<IReadPropertyResponseDecodeCoordinator, ReadRangeAckDecoder>();
            instance.Register<IReadPropertyResponseDecodeCoordinator, SimpleAckDecoder>();
            instance.Register<IReadPropertyResponseDecodeCoordinator, ReadPropertyMultipleResponseDecodeCoordinator>();
            instance.Register<IReadPropertyResponseDecodeCoordinator, ReadPropertyResponseDecodeCoordinator>();

            // Four packet decoders are registered under one interface. The names split them by
            // primitive or non-primitive type and by array or non-array shape.
            instance.Register<IBacnetPacketDecoder, NonPrimitiveArrayTypeDecoder>();
            instance.Register<IBacnetPacketDecoder, NonPrimitiveNonArrayDecoder>();
            instance.Register<IBacnetPacketDecoder, PrimitiveArrayTypeDecoder>();
            instance.Register<IBacnetPacketDecoder, PrimitiveNonArrayDecoder>();
            // These six services are built here with no constructor arguments and registered as
            // ready objects. Several of them, including the queue factory, event broker, decoder
            // factory and formatter, are fed into constructors further down.
            instance.RegisterInstance<IQueuedProcessorfactory>(new QueueProcessorFactory());
            instance.RegisterInstance<IDeviceChildDetailsFillerCoordinator>(new DeviceChildDetailsFillerCoordinator());
            instance.RegisterInstance<IDeviceObjectPropertiesInitializer>(new DeviceObjectPropertiesInitializer());
            instance.RegisterInstance<IReadPropertyResponseDecodeCoordinatorFactory>(new ReadPropertyResponseDecodeCoordinatorFactory());
            instance.RegisterInstance<IBacnetEventBroker>(new BacnetEventBroker());
            instance.RegisterInstance<IBacnetPropertyDataFormater>(new BacnetPropertyDataFormater());
            instance.Register<IPrivateTransferPacketDataDecoder, PrivateTransferPacketDataDecoder>();

            // This open generic mapping registers `QueuedProcessor<>` for `IQueuedProcessor<>`.
            // Whatever item type a caller closes it over, the same generic implementation answers.
            instance.Register(typeof(IQueuedProcessor<>), typeof(QueuedProcessor<>));
            
            instance.Register<IPrivateTransferDataDecoder, PrivateTransferDataDecoder>();

            // The cache is built from the filler coordinator and the properties initializer
            // registered just above. Moving this line before them would leave `Create` with
            // nothing to resolve.
            instance.RegisterInstance<INonVolatilePropertiesCache>(new NonVolatilePropertiesCache(instance.Create<IDeviceChildDetailsFillerCoordinator>(), instance.Create<IDeviceObjectPropertiesInitializer>()));
            // This handler depends on the packet-data decoder mapped earlier by type, so `Create`
            // builds that decoder at this point rather than reusing a prebuilt object.
            instance.RegisterInstance<IConfirmedPrivateTransferResponseHandler>(new ConfirmedPrivateTransferResponseHandler(instance.Create<IBacnetEventBroker>(), instance.Create<IPrivateTransferPacketDataDecoder>()));
            // The response handler depends on five earlier entries: broker, decoder factory,
            // formatter, cache and queue factory. The callback invoker on the next line then takes
            // this handler as one of its own dependencies.
            instance.RegisterInstance<IResponseHandler>(new ResponseHandler(instance.Create<IBacnetEventBroker>(), instance.Create<IReadPropertyResponseDecodeCoordinatorFactory>(), instance.Create<IBacnetPropertyDataFormater>(), instance.Create<INonVolatilePropertiesCache>(), instance.Create<IQueuedProcessorfactory>()));
            instance.RegisterInstance<IBacnetRequestCallbackInvoker>(new BacnetRequestCallbackInvoker(instance.Create<IBacnetEventBroker>(), instance.Create<INonVolatilePropertiesCache>(), instance.Create<IResponseHandler>(), instance.Create<IConfirmedPrivateTransferResponseHandler>()));
            // The listener and the communication initializer are the first objects that resolve
            // `IBacnetStackWrapper`. The communication initializer also needs the listener, so
            // these two lines must stay in this order.
            instance.RegisterInstance<IBacnetResponseListener>(new BacnetResponseListener(instance.Create<IBacnetStackWrapper>(), instance.Create<IBacnetEventBroker>(), instance.Create<IQueuedProcessorfactory>()));
            instance.RegisterInstance<IBacnetCommunicationInitializer>(new BacnetCommunicationInitializer(instance.Create<IBacnetResponseListener>(), instance.Create<INonVolatilePropertiesCache>(), instance.Create<IBacnetStackWrapper>(), instance.Create<IResponseHandler>()));

            

            // The property writer reuses the callback invoker built above and joins the
            // dependencies of the request sender further down.
            instance.RegisterInstance<IBacnetPropertyWriter>(new BacnetPropertyWriter(instance.Create<IBacnetStackWrapper>(), instance.Create<IBacnetRequestCallbackInvoker>()));
            // Two read senders are registered under one interface. The request sender below
            // receives both of them through `CreateAll`, not just one.
            instance.Register<IBacnetPropertyReader, ReadRequestSenderForNonRpmAndNonSegmentationSupportedControllers>();
            instance.Register<IBacnetPropertyReader, ReadRequestSenderForRpmAndSegmentationSupportedControllers>();

            // This is the most dependent construction in the method. It needs the stack wrapper,
            // callback invoker, listener, cache, communication initializer, writer and the whole
            // reader group, so every one of those must be registered above this statement.
            instance.RegisterInstance<IAsynchronousBacnetRequestSender>(new AsynchronousBacnetRequestSender(instance.Create<IBacnetStackWrapper>(), instance.Create<IBacnetRequestCallbackInvoker>(), instance.Create<IBacnetResponseListener>(),
                instance.Create<INonVolatilePropertiesCache>(), instance.Create<IBacnetCommunicationInitializer>(), instance.Create<IBacnetPropertyWriter>(), instance.CreateAll<IBacnetPropertyReader>()));
            // The discovery, controller summary and point summary handlers are each built over the
            // request sender constructed just above.
            instance.RegisterInstance<IDeviceDiscoveryBacnetHandler>(new DeviceDiscoveryBacnetHandler(instance.Create<IAsynchronousBacnetRequestSender>(), instance.Create<IQueuedProcessorfactory>()));
            instance.RegisterInstance<IControllerSummaryBacnetHandler>(new ControllerSummaryBacnetHandler(instance.Create<IAsynchronousBacnetRequestSender>(), instance.Create<IBacnetCommunicationInitializer>()));
            instance.RegisterInstance<IPointSummaryBacnetHandler>(new PointSummaryBacnetHandler(instance.Create<IAsynchronousBacnetRequestSender>(), instance.Create<IQueuedProcessorfactory>()));

            // Separate progress brokers for download and upload, plus the response-time utility,
            // are registered before the download and configuration helpers that take them.
            instance.RegisterInstance<IApplicationDownloadProgressEventBroker>(new ApplicationDownloadProgressEventBroker());
            instance.RegisterInstance<IApplicationUploadProgressEventBroker>(new ApplicationUploadProgressEventBroker());
            instance.RegisterInstance<IControllerResponseTime>(new ControllerResponseTimeUtil());  

            // These two are mapped by type only. Later `Create` calls for the basic details
            // retriever build it from this mapping when the downloader and helpers are
            // constructed.
            instance.Register<ISynchronousWriteRequestSender,SynchronousWriteRequestSender>();
            instance.Register<ISynchronousBasicDeviceDetailsRetriever, SynchronousBasicDeviceDetailsRetriever>();
            // The download chain is built in order. The file downloader is passed into the
            // application downloader, and that in turn is passed into the handler. The download
            // progress broker goes both to the file downloader and to the handler.
            instance.RegisterInstance<IBacnetFileDownloader>(new BacnetFileDownloader(instance.Create<IBacnetStackWrapper>(), instance.Create<IBacnetEventBroker>(), instance.Create<IReadPropertyResponseDecodeCoordinatorFactory>(), instance.Create<IBacnetPropertyDataFormater>(), instance.Create<IAsynchronousBacnetRequestSender>(), instance.Create<IApplicationDownloadProgressEventBroker>()));
            instance.RegisterInstance<IBacnetApplicationDownloader>(new BacnetApplicationDownloader(instance.Create<IBacnetEventBroker>(), instance.Create<IBacnetStackWrapper>(), instance.Create<IBacnetFileDownloader>(), instance.Create<IBacnetPropertyDataFormater>(), instance.Create<IReadPropertyResponseDecodeCoordinatorFactory>(), instance.Create<ISynchronousBasicDeviceDetailsRetriever>(), instance.Create<IQueuedProcessorfactory>()));
            instance.RegisterInstance<IApplicationDownloaderBacnetHandler>(new ApplicationDownloaderBacnetHandler(instance.Create<ISynchronousBasicDeviceDetailsRetriever>(), instance.Create<IBacnetApplicationDownloader>(), instance.Create<IApplicationDownloadProgressEventBroker>()));

            // The object-creation encoder is registered as an object, but `BacnetObjectCreator` is
            // mapped by type. The configuration helper below therefore receives an object built by
            // `Create` at that point.
            instance.RegisterInstance<ICreateObjectDataEncoder>(new CreateObjectDataEncoder());
            instance.Register<IBacnetObjectCreator, BacnetObjectCreator>();
            instance.Register<IControllerConfigurationFilesDetailsProvider, ControllerConfigurationFilesDetailsProvider>();
            // This helper takes the retriever, object creator, configuration-files provider and
            // response-time utility. The firmware download helper further down takes the same four
            // dependencies.
            instance.RegisterInstance<IApplicationConfigurationHelper>(new ApplicationConfigurationHelper(instance.Create<ISynchronousBasicDeviceDetailsRetriever>(), instance.Create<IBacnetObjectCreator>(), instance.Create<IControllerConfigurationFilesDetailsProvider>(), instance.Create<IControllerResponseTime>()));

            // Uploaders are only mapped by type, so nothing is constructed for them during
            // initialization.
            instance.Register<IBacnetFileUploader, BacnetFileUploader>();
            instance.Register<IBacnetApplicationUploader, BacnetApplicationUploader>(); 

            // The path finder is registered first because the details filler on the next line is
            // constructed with it.
            instance.RegisterInstance<IXmlFilePathFinder>(new XmlFilePathFinder());
            instance.RegisterInstance<IBacnetObjectDetailsFiller>(new BacnetObjectDetailsFiller(instance.Create<IXmlFilePathFinder>())); 
         
            // Three fetchers, for points, schedules and calendars, share one interface, and this
            // method does not resolve any of them.
            instance.Register<IBacnetObjectFetcher, PointObjectFetcher>();
            instance.Register<IBacnetObjectFetcher, BacnetScheduleObjectFetcher>();
            instance.Register<IBacnetObjectFetcher, BacnetCalendarObjectFetcher>();
            instance.RegisterInstance<IDeviceDetailsUpdater>(new DeviceDetailsUpdater());
            instance.RegisterInstance<IEndiannessRetreiver>(new EndiannessRetreiver());
            instance.RegisterInstance<IPrivateTransferDataEncoder>(new PrivateTransferDataEncoder());
            // The publisher is given the same event broker and packet-data decoder that the
            // confirmed private-transfer response handler received.
            instance.RegisterInstance<IPrivateTransferDataPublisher>(new PrivateTransferDataPublisher(instance.Create<IBacnetEventBroker>(),instance.Create<IPrivateTransferPacketDataDecoder>()));

            // Firmware downloading is split into general, plant and unitary interfaces, each
            // mapped by type with no eager construction.
            instance.Register<IBacnetFirmwareDownloader, BacnetFirmwareDownloader>();
            instance.Register<IBacnetFirmwareDownloaderForPlant, BacnetFirmwareDownloaderForPlant>();
            instance.Register<IBacnetFirmwareDownloaderForUnitary, BacnetFirmwareDownloaderForUnitary>();

            // The read-range and event-information services are mapped here because the
            // synchronous fetcher and read-range sender below resolve them when they are
            // constructed.
            instance.Register<IBacnetReadRange, BacnetReadRange>();
            instance.Register<IBacnetEventInformationFetcher, BacnetEventInformationFetcher>();

            // Four XML read helpers share one interface. The names split them by device or point
            // and by property or supported-services data.
            instance.Register<IXmlReadHelper, DeviceXmlReadHelperForBacnetProperty>();
            instance.Register<IXmlReadHelper, DeviceXmlReadHelperForSupportedServices>();
            instance.Register<IXmlReadHelper, PointXmlReadHelperForBacnetProperty>();
            instance.Register<IXmlReadHelper, PointXmlReadHelperForSupportedServices>();
            instance.Register<ISynchronousBacnetObjectCreator, SynchronousBacnetObjectCreator>();
            // Both synchronous wrappers combine their specific service with the basic details
            // retriever and the response-time utility.
            instance.RegisterInstance<ISynchronousEventFetcher>(new SynchronousEventFetcher(instance.Create<IBacnetEventInformationFetcher>(), instance.Create<ISynchronousBasicDeviceDetailsRetriever>(),instance.Create<IControllerResponseTime>()));
            instance.RegisterInstance<ISynchronousReadRangeRequestSender>(new SynchronousReadRangeRequestSender(instance.Create<IBacnetReadRange>(), instance.Create<ISynchronousBasicDeviceDetailsRetriever>(), instance.Create<IControllerResponseTime>()));
            instance.RegisterInstance<IBacnetRequestCallbackInvoker>(new BacnetRequestCallbackInvoker(instance.Create<IBacnetEventBroker>(), instance.Create<INonVolatilePropertiesCache>(), instance.Create<IResponseHandler>(), instance.Create<IConfirmedPrivateTransferResponseHandler>()));
            instance.RegisterInstance<IFirmwareDownloadHelper>(new FirmwareDownloadHelper(instance.Create<ISynchronousBasicDeviceDetailsRetriever>(), instance.Create<IBacnetObjectCreator>(), instance.Create<IControllerConfigurationFilesDetailsProvider>(), instance.Create<IControllerResponseTime>()));
            // The synchronous application downloader and uploader are built with no constructor
            // arguments, so nothing in this method links them to the download and upload chains
            // registered above.
            instance.RegisterInstance<ISynchronousApplicationDownloader>(new SynchronousApplicationDownloader());
            instance.RegisterInstance<ISynchronousApplicationUploader>(new SynchronousApplicationUploader());
            instance.Register<IControllerPropertiesBacnetHandler, ControllerPropertiesBacnetHandler>();
           #endregion

        }
    }

}
