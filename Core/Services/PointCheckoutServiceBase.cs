/*
 * Builds a point's checkout core model by reflection and writes single properties back.
 * GetPointCheckoutCoreModel loads the DataPoint row and the type table row with the same id, then
 * fills each property whose PropertyDetailsAttribute source is not Controller from the column that
 * Column finds. UpdatePointProperty and SetPointCheckoutStatus find columns the same way and save
 * through Store, and ToType converts values between column and property types. The test history
 * property is handled separately: reads come from the history service and writes add a record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Common;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Service;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Services
{
    /// <summary>
    /// What the point checkout services share: the core model's database properties are the columns of the same
    /// name (or the name given) of the point's DataPoint row, else of its row in the type's table (keyed by the data
    /// point id); writes go through the repository with the old row, so that each change is tracked.
    /// </summary>
    public abstract class PointCheckoutServiceBase<TCore, TEntity> : RepositoryService<TEntity>, IPointCheckoutService<TCore>
        where TCore : PointCheckoutCoreModelBase, new()
        where TEntity : BaseEntity, new()
    {
        /// <summary>
        /// Property name whose update adds a test record instead of setting a column.
        /// </summary>
        private const string History = "PointTestHistory";

        /// <summary>
        /// Names Column never maps to a column, except Id on DataPoint, which PointId reaches
        /// through the default map.
        /// </summary>
        private static readonly string[] NotColumns = { "Id", "Guid", "ProjectId" };

        /// <summary>
        /// Checked against the DataPoint's PointTypeId on reads and reported in
        /// PointEntityCommonData.
        /// </summary>
        private readonly BacnetObjectType _objectType;

        private readonly IPointHistoryService _pointHistoryService;

        /// <summary>
        /// Default property-to-column names shared by every point type. The constructor's pairs are
        /// added to these or replace entries with the same key.
        /// </summary>
        private readonly Dictionary<string, string> _columns = new Dictionary<string, string>
        {
            { "PointId", "Id" },
            { "PointName", "DataPointName" },
            { "Description", "PointDescription" },
            { "PointType", "PointTypeId" },
            { "CheckoutStatus", "PointStatusId" },
            { "WiringCheckoutStatus", "WiringStatusId" }
        };

        /// <summary>
        /// Takes the point type's BACnet object type, the history service, and pairs of property and column names
        /// where they differ.
        /// </summary>
        protected PointCheckoutServiceBase(BacnetObjectType objectType, IPointHistoryService pointHistoryService, params string[] propertyAndColumnNames)
        {
            _objectType = objectType;
            _pointHistoryService = pointHistoryService;
            // Names are read two at a time, and an unpaired trailing name is ignored, so five
            // names give two pairs.
            for (var i = 0; i + 1 < propertyAndColumnNames.Length; i += 2)
            {
                // The indexer overwrites a default entry with the same key, where Add would throw.
                _columns[propertyAndColumnNames[i]] = propertyAndColumnNames[i + 1];
            }
        }

        public TCore GetPointCheckoutCoreModel(int pointId, CheckoutType checkoutType)
        {
            var point = Query<DataPoint>().Get(pointId);
            // The type row is fetched only when the DataPoint exists and its PointTypeId equals
            // the database id of this service's BACnet type, so a point of another type gives
            // null.
            var row = point == null || point.PointTypeId != PointDataConverter.GetDbPointTypeId((int) _objectType) ? null : Query().Get(pointId);
            if (row == null)
            {
                return null;
            }

            // Plant and controller names stay null when their rows are missing.
            var coreModel = new TCore
            {
                PlantName = Query<Plant>().Get(point.PlantId)?.PlantName,
                ControllerName = Query<Controller>().Get(point.ControllerId)?.ControllerName,
                PointTestHistory = _pointHistoryService.GetPointTestHistory(pointId, checkoutType)
            };
            foreach (var property in typeof(TCore).GetRuntimeProperties())
            {
                var details = property.GetCustomAttribute<PropertyDetailsAttribute>();
                // Properties without the attribute, or with Controller as their source, are
                // skipped. A name that resolves to a DataPoint column is read from the DataPoint
                // row.
                var column = details == null || details.Source == Source.Controller ? null : Column<DataPoint>(property.Name);
                if (column != null)
                {
                    // ToType adapts the column value to the property, for example a stored int 2
                    // becomes the enum member with value 2.
                    property.SetValue(coreModel, ToType(column.GetValue(point), property.PropertyType));
                }
                else if (details != null && details.Source != Source.Controller && (column = Column<TEntity>(property.Name)) != null)
                {
                    // Otherwise the type table row is used. A property with a column in neither
                    // row keeps the value it already has.
                    property.SetValue(coreModel, ToType(column.GetValue(row), property.PropertyType));
                }
            }

            return coreModel;
        }

        public PointEntityCommonData GetPointEntityCommonData(int pointId)
        {
            var point = Query<DataPoint>().Get(pointId);
            // Returns null when either the point or its controller row is missing.
            var controller = point == null ? null : Query<Controller>().Get(point.ControllerId);
            if (controller == null)
            {
                return null;
            }

            return new PointEntityCommonData
            {
                PointId = pointId,
                PointInstanceId = point.InstanceId,
                PointType = _objectType,
                ControllerId = controller.Id,
                ControllerInstanceNumber = controller.InstanceNumber
            };
        }

        public bool UpdatePointProperty(int pointId, EntityPropertyModel property)
        {
            if (property.Name == History)
            {
                // Any value that is not this PointTestRecord type gives a null record and returns
                // false.
                var record = property.Value as Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model.PointTestRecord;
                var point = Query<DataPoint>().Get(pointId);
                // The record is stored with the point's ProjectId, and an Id of 0 from the history
                // service counts as failure.
                if (record == null || point == null || _pointHistoryService.AddPointTestRecord(pointId, point.ProjectId, record) == 0)
                {
                    return false;
                }

                // On success the caller's property object gets the refreshed history, including
                // the new record.
                property.Value = _pointHistoryService.GetPointTestHistory(pointId, record.CheckoutType);
                return true;
            }

            // A DataPoint column takes precedence. An unknown name gives a null column, which
            // Store turns into false.
            return Column<DataPoint>(property.Name) != null
                ? Store(Query<DataPoint>(), pointId, Column<DataPoint>(property.Name), property.Value)
                : Store(Query(), pointId, Column<TEntity>(property.Name), property.Value);
        }

        public bool SetPointCheckoutStatus(int pointId, PointCheckoutStatus checkoutStatus, bool isWiring)
        {
            // Saved as the status's int value in WiringStatusId or PointStatusId, through the
            // default map.
            return Store(Query<DataPoint>(), pointId, Column<DataPoint>(isWiring ? "WiringCheckoutStatus" : "CheckoutStatus"), (int) checkoutStatus);
        }

        /// <summary>
        /// The column of the row type that keeps a core model property; null when it has none.
        /// </summary>
        private PropertyInfo Column<TRow>(string propertyName)
        {
            // Names absent from the map are used as column names unchanged.
            var name = _columns.TryGetValue(propertyName, out var column) ? column : propertyName;
            // Because && binds tighter than ||, Id passes only for DataPoint and the other
            // NotColumns names never pass. A type without a property of that name gives null.
            return name == "Id" && typeof(TRow) == typeof(DataPoint) || Array.IndexOf(NotColumns, name) < 0 ? typeof(TRow).GetRuntimeProperty(name) : null;
        }

        private static bool Store<TRow>(IRepository<TRow> repository, int id, PropertyInfo column, object value) where TRow : BaseEntity, new()
        {
            // Without a column or a row for the id, the method returns false and writes nothing.
            var row = column == null ? null : repository.Get(id);
            if (row == null)
            {
                return false;
            }

            // A second read supplies the old row that is passed to Update together with the
            // changed one.
            var oldRow = repository.Get(id);
            column.SetValue(row, ToType(value, column.PropertyType));
            return repository.Update(row, oldRow) == DatabaseOperationResult.Success;
        }

        private static object ToType(object value, Type type)
        {
            // Strings always go through TypeCast.ToString, null included.
            if (type == typeof(string))
            {
                return TypeCast.ToString(value);
            }

            // Null becomes the default for value types, such as 0 for int, and stays null for
            // reference types. A reference value already of the target type passes through
            // unchanged.
            if (value == null || !type.IsValueType && type.IsInstanceOfType(value))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : value;
            }

            // Enums are built from the value's Int32, so "3" or 3 gives member 3. Other types use
            // Convert.ChangeType with invariant culture, so "1.5" parses with a dot, and a value
            // that cannot be converted throws.
            return type.IsEnum ? Enum.ToObject(type, Convert.ToInt32(value, CultureInfo.InvariantCulture)) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
