/*
 * Serves one point's checkout page. The stored core model is turned into a list of entity
 * properties through AttributeProcessor. The properties not sourced only from the database are
 * read from the controller, and each answer is raised as PointCheckoutPropertiesRecieved with the
 * values read plus a derived Mode. Updates go through the update helper, and a successful write
 * triggers a fresh controller read. Refresh keeps re-reading on a timer until Clear or the next
 * Refresh stops it, and checkout info comes from the first point history record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Common;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using BacnetReadWriteRequestCallBackData = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetReadWriteRequestCallBackData;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// A point's checkout page over the point type's service, the history service, the point checkout BACnet
    /// handler and the update helper.
    /// </summary>
    public class PointCheckoutCoordinator<T> : IPointCheckoutCoordinator<T> where T : PointCheckoutCoreModelBase
    {
        /// <summary>
        /// How often Refresh reads the dynamic properties again.
        /// </summary>
        public static readonly TimeSpan RefreshInterval = TimeSpan.FromSeconds(5);

        private readonly IPointCheckoutService<T> _pointCheckoutService;

        private readonly IPointHistoryService _pointHistoryService;

        private readonly IPointCheckoutBacnetHandler _pointCheckoutBacnetHandler;

        private readonly IPointCheckoutUpdateHelper<T> _pointCheckoutUpdateHelper;

        /// <summary>
        /// At most one refresh timer is live. Refresh replaces it and Clear disposes it.
        /// </summary>
        private Timer _refreshTimer;

        public PointCheckoutCoordinator(IPointCheckoutService<T> pointCheckoutService, IPointHistoryService pointHistoryService,
            IPointCheckoutBacnetHandler pointCheckoutBacnetHandler, IPointCheckoutUpdateHelper<T> pointCheckoutUpdateHelper)
        {
            _pointCheckoutService = pointCheckoutService;
            _pointHistoryService = pointHistoryService;
            _pointCheckoutBacnetHandler = pointCheckoutBacnetHandler;
            _pointCheckoutUpdateHelper = pointCheckoutUpdateHelper;
        }

        public event EventHandler<EventArgs<PointEntityModel>> PointCheckoutPropertiesRecieved;

        public event EventHandler<EventArgs<WriteResult>> PointPropertyUpdated;

        public PointEntityModel GetPointCheckoutProperties(int pointId, CheckoutType checkoutType, bool isControllerOnline)
        {
            var coreModel = _pointCheckoutService.GetPointCheckoutCoreModel(pointId, checkoutType);
            if (coreModel == null)
            {
                return null;
            }

            var pointEntityModel = new PointEntityModel
            {
                PointEntityCommonData = _pointCheckoutService.GetPointEntityCommonData(pointId),
                ListOfPropertyDetailsModel = AttributeProcessor.GetListOfEntityPropertyModel(coreModel)
            };
            // Online, the returned model still holds stored values, and controller values arrive
            // later through the event.
            if (isControllerOnline)
            {
                ReadFromController(pointEntityModel);
            }

            return pointEntityModel;
        }

        public void GetSpecificPointCheckOutProperties(PointEntityModel pointEntityModel, bool isControllerOnline)
        {
            // Online, only the controller is asked. Offline, the stored properties not sourced
            // from the controller and named in the request are raised.
            if (isControllerOnline)
            {
                ReadFromController(pointEntityModel);
                return;
            }

            var names = pointEntityModel.ListOfPropertyDetailsModel.Select(x => x.Name).ToList();
            var coreModel = _pointCheckoutService.GetPointCheckoutCoreModel(pointEntityModel.PointEntityCommonData.PointId, CheckoutType.Point);
            // A missing core model gives an empty list, so Raise fires no event.
            var stored = coreModel == null ? new List<EntityPropertyModel>() : AttributeProcessor.GetListOfEntityPropertyModel(coreModel);
            Raise(pointEntityModel, stored.Where(x => x.Source != Source.Controller && names.Contains(x.Name)).ToList());
        }

        public WriteResult UpdatePointCheckoutProperty(PointEntityModel pointEntityModel, bool isControllerOnline)
        {
            return _pointCheckoutUpdateHelper.Update(pointEntityModel, isControllerOnline, result =>
            {
                PointPropertyUpdated?.Invoke(this, new EventArgs<WriteResult>(result));
                // Re-reading only after a successful write lets the page show the value the
                // controller now holds.
                if (result.WriteStatusData == WriteStatus.Success)
                {
                    ReadFromController(pointEntityModel);
                }
            });
        }

        public bool SetPointCheckoutStatus(int pointId, int controllerId, PointCheckoutStatus checkoutStatus, bool isWiring)
        {
            return _pointCheckoutService.SetPointCheckoutStatus(pointId, checkoutStatus, isWiring);
        }

        public CheckoutInfo GetCheckoutInfo(int pointId, CheckoutType checkoutType)
        {
            // Only the first record the history service returns is used. With no history, the
            // result is null.
            var record = _pointHistoryService.GetPointTestHistory(pointId, checkoutType).FirstOrDefault();
            return record == null ? null : new CheckoutInfo
            {
                PointId = pointId,
                CheckoutType = checkoutType,
                CheckoutStatus = record.CheckoutStatusValue,
                TestedBy = record.Name,
                TestedOn = record.DateTime,
                Comment = record.Comment,
                Reasons = record.CheckoutReasons
            };
        }

        public void Refresh(PointEntityModel pointEntityModel)
        {
            // Clearing first makes a second Refresh stop the previous timer. TimeSpan.Zero starts
            // the first read at once, and later reads follow every 5 seconds on a thread-pool
            // thread, which is where the event is raised.
            Clear();
            _refreshTimer = new Timer(x => ReadFromController(pointEntityModel), null, TimeSpan.Zero, RefreshInterval);
        }

        public void Clear()
        {
            // Interlocked.Exchange takes the timer and nulls the field in one step, so two
            // concurrent Clear calls dispose it only once.
            Interlocked.Exchange(ref _refreshTimer, null)?.Dispose();
        }

        /// <summary>
        /// Reads the model's properties that the controller holds; each answer is raised with the properties read
        /// without error.
        /// </summary>
        private void ReadFromController(PointEntityModel pointEntityModel)
        {
            // Every property whose source is not Database is read from the controller.
            var properties = pointEntityModel.ListOfPropertyDetailsModel.Where(x => x.Source != Source.Database).ToList();
            // With nothing to read, no request is sent and no event is raised.
            if (properties.Count == 0)
            {
                return;
            }

            _pointCheckoutBacnetHandler.ReadPointProperties((uint) pointEntityModel.PointEntityCommonData.ControllerInstanceNumber,
                PointPropertiesUpdaterToController.ToBacnetProperties(pointEntityModel.PointEntityCommonData, properties, false),
                data => OnPropertiesRead(pointEntityModel, properties, data));
        }

        private void OnPropertiesRead(PointEntityModel pointEntityModel, List<EntityPropertyModel> properties, BacnetReadWriteRequestCallBackData data)
        {
            // If the answer carries no property list, read stays null and every property is marked
            // as an error.
            var read = data.BacnetProperties?.Where(x => !x.IsError).ToList();
            var result = properties.Select(x => x.Copy()).ToList();
            foreach (var property in result)
            {
                // A property with an array index of 0 or more needs an answer with the same index.
                // A negative index accepts any answer for that property id.
                var bacnetProperty = read?.FirstOrDefault(x => x.PropertyId == property.BacnetPropertyId && (property.ArrayIndex < 0 || x.ArrayIndex == property.ArrayIndex));
                property.IsError = bacnetProperty == null;
                // When T declares the property as string[], the value is split on ';', so "a;b"
                // becomes ["a", "b"]. Otherwise the string is kept as it is.
                property.Value = property.IsError ? null : typeof(T).GetRuntimeProperty(property.Name)?.PropertyType == typeof(string[])
                    ? bacnetProperty.Value.Split(';') : (object) bacnetProperty.Value;
            }

            // Failed properties are dropped, and the derived Mode, if any, is appended.
            Raise(pointEntityModel, result.Where(x => !x.IsError).Concat(Mode(pointEntityModel.PointEntityCommonData, result)).ToList());
        }

        /// <summary>
        /// The point's mode as the point summary derives it: from the priority array of a commandable point, from out
        /// of service of a binary input; none for other types or when that property was not read.
        /// </summary>
        private static IEnumerable<EntityPropertyModel> Mode(PointEntityCommonData point, List<EntityPropertyModel> read)
        {
            var pointType = (DbPointType) PointDataConverter.GetDbPointTypeId((int) point.PointType);
            var commanded = PointSummarySupportRelinquishCoreModel.SupportRelinquish(pointType);
            // A type that supports relinquish uses PriorityArray and a BI uses OutOfService. With
            // no name for other types, nothing matches.
            var name = commanded ? "PriorityArray" : pointType == DbPointType.BI ? "OutOfService" : null;
            // Take(1) yields at most one Mode. Its value is parsed from the priority array string
            // or from the out-of-service boolean.
            return read.Where(x => !x.IsError && x.Name == name).Take(1).Select(x => new EntityPropertyModel
            {
                Name = "Mode",
                Source = Source.Controller,
                Value = (commanded ? PointDataConverter.GetMode(TypeCast.ToString(x.Value)) : PointDataConverter.GetMode(TypeCast.ToBool(x.Value))).ToString()
            });
        }

        private void Raise(PointEntityModel pointEntityModel, List<EntityPropertyModel> properties)
        {
            // An empty list raises no event.
            if (properties.Count > 0)
            {
                PointCheckoutPropertiesRecieved?.Invoke(this, new EventArgs<PointEntityModel>(new PointEntityModel
                {
                    PointEntityCommonData = pointEntityModel.PointEntityCommonData,
                    ListOfPropertyDetailsModel = properties
                }));
            }
        }
    }
}
