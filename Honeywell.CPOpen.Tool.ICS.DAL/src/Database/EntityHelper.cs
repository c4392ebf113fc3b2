/*
 * Builds two fixed lookups from name strings to EntityType in the constructor and answers queries
 * against them. A caller checks a name with the matching IsEntitySupported method before fetching
 * its type with the matching Get method, because the Get methods index the dictionary directly.
 * Neither table changes after construction. Lookups are case-sensitive, since both dictionaries
 * use the default string comparer.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Database
{
    /// <summary>
    /// Maps record kind names to entity types. Update and insert use separate tables, so a kind can
    /// be supported for one and not the other.
    /// </summary>
    public class EntityHelper
    {
        /// <summary>
        /// Update table, filled by FillDatabaseModelNameToEntityTypeMapForUpdate and read by
        /// GetEntityType and IsEntitySupported.
        /// </summary>
        private Dictionary<string, EntityType> _icsEntityNameToEntityTypeMap;
        /// <summary>
        /// Insert table, filled by FillDatabaseModelNameToEntityTypeMapForInsert and read by
        /// GetEntityTypeForInsert and IsEntitySupportedForInsert.
        /// </summary>
        private Dictionary<string, EntityType> _icsEntityNameToEntityTypeMapForInsert;

        public EntityHelper()
        {
            _icsEntityNameToEntityTypeMap = new Dictionary<string, EntityType>();
            _icsEntityNameToEntityTypeMapForInsert = new Dictionary<string, EntityType>();

            // Both fills must run here, because nothing else populates the tables. A duplicate key
            // in either one makes Add throw, and the helper is never created.
            FillDatabaseModelNameToEntityTypeMapForUpdate();
            FillDatabaseModelNameToEntityTypeMapForInsert();
        }

        /// <summary>
        /// Insert table. The "Controller" key maps to EntityType.InstallChecklist here, while the
        /// update table maps it to EntityType.Controller.
        /// </summary>
        private void FillDatabaseModelNameToEntityTypeMapForInsert()
        {
            _icsEntityNameToEntityTypeMapForInsert.Add("CheckoutTestHistory", EntityType.CheckoutTestHistory);
            _icsEntityNameToEntityTypeMapForInsert.Add("HistoryReasonMapper", EntityType.HistoryReasonMapper);
            // The reason and reason-mapper kinds exist only in this table. For example,
            // IsEntitySupportedForInsert("CheckoutReasons") is true while
            // IsEntitySupported("CheckoutReasons") is false.
            _icsEntityNameToEntityTypeMapForInsert.Add("CheckoutReasons", EntityType.CheckoutReasons);
            _icsEntityNameToEntityTypeMapForInsert.Add("FunctionalCheckoutHistory", EntityType.FunctionalCheckoutHistory);
            _icsEntityNameToEntityTypeMapForInsert.Add("FunctionalCheckoutReasonMapper", EntityType.FunctionalCheckoutReasonMapper);
            _icsEntityNameToEntityTypeMapForInsert.Add("InstallChecklist", EntityType.InstallChecklist);
            _icsEntityNameToEntityTypeMapForInsert.Add("Controller",EntityType.InstallChecklist);
        }

        /// <summary>
        /// Update table. Keys must be unique, because Dictionary.Add throws on a duplicate when the
        /// helper is constructed.
        /// </summary>
        private void FillDatabaseModelNameToEntityTypeMapForUpdate()
        {
            _icsEntityNameToEntityTypeMap.Add("Subnet", EntityType.Subnet);
            _icsEntityNameToEntityTypeMap.Add("Channel", EntityType.Channel);
            _icsEntityNameToEntityTypeMap.Add("Controller", EntityType.Controller);

            _icsEntityNameToEntityTypeMap.Add("Plant", EntityType.Plant);

            _icsEntityNameToEntityTypeMap.Add("Board", EntityType.Board);

            _icsEntityNameToEntityTypeMap.Add("AnalogInput", EntityType.AnalogInput);
            _icsEntityNameToEntityTypeMap.Add("AnalogOutput", EntityType.AnalogOutput);
            _icsEntityNameToEntityTypeMap.Add("AnalogValue", EntityType.AnalogValue);

            _icsEntityNameToEntityTypeMap.Add("BinaryInput", EntityType.BinaryInput);
            _icsEntityNameToEntityTypeMap.Add("BinaryOutput", EntityType.BinaryOutput);
            _icsEntityNameToEntityTypeMap.Add("BinaryValue", EntityType.BinaryValue);
            _icsEntityNameToEntityTypeMap.Add("MultiStateValue", EntityType.MultiStateValue);

            _icsEntityNameToEntityTypeMap.Add("Accumulator", EntityType.Accumulator);
            _icsEntityNameToEntityTypeMap.Add("BinaryFlag", EntityType.BinaryFlag);
            _icsEntityNameToEntityTypeMap.Add("AnalogFlag", EntityType.AnalogFlag);

            _icsEntityNameToEntityTypeMap.Add("PinPointBinding", EntityType.PinPointBinding);
            // The key and the enum member differ in case. Only the exact string "DataPoint"
            // resolves to EntityType.Datapoint, and IsEntitySupported("Datapoint") returns false.
            _icsEntityNameToEntityTypeMap.Add("DataPoint", EntityType.Datapoint);
            _icsEntityNameToEntityTypeMap.Add("ParameterPoint", EntityType.ParameterPoint);

            _icsEntityNameToEntityTypeMap.Add("SOO", EntityType.SOO);
            _icsEntityNameToEntityTypeMap.Add("Segment", EntityType.Segment);

            // CheckoutTestHistory, FunctionalCheckoutHistory and InstallChecklist also appear in
            // the insert table, so these three names resolve in both directions to the same type.
            _icsEntityNameToEntityTypeMap.Add("CheckoutTestHistory", EntityType.CheckoutTestHistory);

            _icsEntityNameToEntityTypeMap.Add("FunctionalCheckoutHistory", EntityType.FunctionalCheckoutHistory);
            _icsEntityNameToEntityTypeMap.Add("InstallChecklist", EntityType.InstallChecklist);

        }

        /// <summary>
        /// Throws KeyNotFoundException for an unmapped name. Check IsEntitySupported first.
        /// </summary>
        public EntityType GetEntityType(string type)
        {
            // A null name throws ArgumentNullException rather than KeyNotFoundException.
            return _icsEntityNameToEntityTypeMap[type];
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unmapped name. Check IsEntitySupportedForInsert
        /// first.
        /// </summary>
        public EntityType GetEntityTypeForInsert(string type)
        {
            return _icsEntityNameToEntityTypeMapForInsert[type];
        }
        
        public bool IsEntitySupported(string type)
        {
            // ContainsKey throws ArgumentNullException for a null name, so a null check must come
            // before this call.
            return _icsEntityNameToEntityTypeMap.ContainsKey(type);
        }

        public bool IsEntitySupportedForInsert(string type)
        {
            // This reads only the insert table. For example, "Subnet" gives false here even though
            // IsEntitySupported("Subnet") is true.
            return _icsEntityNameToEntityTypeMapForInsert.ContainsKey(type);
        }
    }
}
