/*
 * Maps controller identities across three forms: integer database type ids to model name strings,
 * model names to BacnetControllerType, and BacnetControllerType to DbControllerType. It also keeps
 * a list of the DbControllerType values that count as RPM-supported. The static constructor fills
 * all four collections once, and no method of the class changes them afterwards. The maps chain,
 * so an id can become a name, the name a Bacnet type and that a Db type, which IsRpmSupported then
 * checks. Each lookup returns a fallback (empty string, Unknown or Default) instead of throwing
 * when a key is missing.
 */
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public static class ControllerTypeMapperHelper
    {
        public static int CP_HMI = 8;

        /// <summary>
        /// Uses the default string comparer, so keys match only exactly and case-sensitively:
        /// "CPO-RL1" is found, but "cpo-rl1" gives Unknown.
        /// </summary>
        static IDictionary<string, BacnetControllerType> _controllerModelNameToTypeMapper;
        /// <summary>
        /// Ids are not contiguous: 1 to 4 and 9 for the CP models, 128 to 153 for the CPO models.
        /// </summary>
        static Dictionary<int, string> _dbControllerTypeIdToNameMapper;
        /// <summary>
        /// A plain list, so a membership test is a linear scan of its entries.
        /// </summary>
        static List<DbControllerType> _rpmSupportedControllerTypes;
        static IDictionary<BacnetControllerType, DbControllerType> _bacnetToDbControllerTypeMap;

        /// <summary>
        /// Runs once, before the first use of the class. The four fill methods do not read each
        /// other's collections, so their order does not matter. A duplicate key passed to any
        /// Dictionary.Add throws ArgumentException here, which surfaces as
        /// TypeInitializationException and leaves every member of the class unusable.
        /// </summary>
        static ControllerTypeMapperHelper()
        {
            FillDbControllerTypeIdToNameMapper();
            FillRpmSupportedDbControllerTypeList();
            FillModelNameToBacnetControllerTypeMapper();
            FillBacnetControllerTypeToDbControllerType();
        }

        /// <summary>
        /// Has a key for every BacnetControllerType that the model-name map produces except
        /// Unknown, so Unknown falls through to DbControllerType.Default in GetDbControllerType.
        /// </summary>
        static void FillBacnetControllerTypeToDbControllerType()
        {
            _bacnetToDbControllerTypeMap = new Dictionary<BacnetControllerType, DbControllerType>();
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.Pegasus, DbControllerType.Pegasus);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CpNc1, DbControllerType.CP_NC1);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORL1, DbControllerType.CPORL1);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORL2, DbControllerType.CPORL2);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORL3, DbControllerType.CPORL3);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORL4, DbControllerType.CPORL4);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORL5, DbControllerType.CPORL5);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORL6, DbControllerType.CPORL6);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORL7U, DbControllerType.CPORL7U);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORL8, DbControllerType.CPORL8);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORS1, DbControllerType.CPORS1);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORS2, DbControllerType.CPORS2);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORS3, DbControllerType.CPORS3);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORS4, DbControllerType.CPORS4);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORS5, DbControllerType.CPORS5);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPORS6, DbControllerType.CPORS6);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CpCore, DbControllerType.CP_CORE);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CpDio, DbControllerType.CP_DIO);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CpRemAc, DbControllerType.CP_REM_AC);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CpRemUp, DbControllerType.CP_REM_UP);
            // CpSpc maps to CP_FCU rather than to a like-named value, so a search by name alone
            // will not find this pair.
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CpSpc, DbControllerType.CP_FCU);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CpVav, DbControllerType.CP_VAV);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CpVav2A, DbControllerType.CPO_VAV2A);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CpVav2AP, DbControllerType.CPO_VAV2A_P);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CpoDio, DbControllerType.CPO_DIO);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPO_PC_400, DbControllerType.CPO_PC_400);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPO_PC_400_W, DbControllerType.CPO_PC_400_W);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPO_PC_400_UW, DbControllerType.CPO_PC_400_UW);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPO_PC_200, DbControllerType.CPO_PC_200);
            _bacnetToDbControllerTypeMap.Add(BacnetControllerType.CPO_PC_410, DbControllerType.CPO_PC_410);
        }

        /// <summary>
        /// The map is many-to-one, so a Bacnet type cannot always be turned back into one model
        /// name.
        /// </summary>
        static void FillModelNameToBacnetControllerTypeMapper()
        {
            _controllerModelNameToTypeMapper = new Dictionary<string, BacnetControllerType>();
            _controllerModelNameToTypeMapper.Add("CPO-PC-6A", BacnetControllerType.Pegasus);
            _controllerModelNameToTypeMapper.Add("CP-VAV", BacnetControllerType.CpVav);
            _controllerModelNameToTypeMapper.Add("CP-DIO", BacnetControllerType.CpDio);
            _controllerModelNameToTypeMapper.Add("CPO-DIO", BacnetControllerType.CpoDio);
            _controllerModelNameToTypeMapper.Add("CP-SPC", BacnetControllerType.CpSpc);
            _controllerModelNameToTypeMapper.Add("CP-IPC", BacnetControllerType.CpNc1);
            // This name and "CP-IPC" both yield CpNc1.
            _controllerModelNameToTypeMapper.Add("XL8000-IPC", BacnetControllerType.CpNc1);
            _controllerModelNameToTypeMapper.Add("CP-CORE", BacnetControllerType.CpCore);
            _controllerModelNameToTypeMapper.Add("CPO-VAV2A", BacnetControllerType.CpVav2A);
            _controllerModelNameToTypeMapper.Add("CPO-VAV2A-P", BacnetControllerType.CpVav2AP);
            _controllerModelNameToTypeMapper.Add("CP-REM-AC", BacnetControllerType.CpRemAc);
            _controllerModelNameToTypeMapper.Add("CP-REM-UP", BacnetControllerType.CpRemUp);
            #region Multiplexing
            _controllerModelNameToTypeMapper.Add("CPO-RL1", BacnetControllerType.CPORL1);
            _controllerModelNameToTypeMapper.Add("CPO-RL2", BacnetControllerType.CPORL2);
            _controllerModelNameToTypeMapper.Add("CPO-RL3", BacnetControllerType.CPORL3);
            _controllerModelNameToTypeMapper.Add("CPO-RL4", BacnetControllerType.CPORL4);
            _controllerModelNameToTypeMapper.Add("CPO-RL5", BacnetControllerType.CPORL5);
            _controllerModelNameToTypeMapper.Add("CPO-RL6", BacnetControllerType.CPORL6);
            _controllerModelNameToTypeMapper.Add("CPO-RL7U", BacnetControllerType.CPORL7U);
            _controllerModelNameToTypeMapper.Add("CPO-RL8", BacnetControllerType.CPORL8);
            _controllerModelNameToTypeMapper.Add("CPO-RS1", BacnetControllerType.CPORS1);
            _controllerModelNameToTypeMapper.Add("CPO-RS2", BacnetControllerType.CPORS2);
            _controllerModelNameToTypeMapper.Add("CPO-RS3", BacnetControllerType.CPORS3);
            _controllerModelNameToTypeMapper.Add("CPO-RS4", BacnetControllerType.CPORS4);
            _controllerModelNameToTypeMapper.Add("CPO-RS5", BacnetControllerType.CPORS5);
            _controllerModelNameToTypeMapper.Add("CPO-RS6", BacnetControllerType.CPORS6);
            #endregion
            #region PC 
            _controllerModelNameToTypeMapper.Add("CPO-PC400", BacnetControllerType.CPO_PC_400);
            _controllerModelNameToTypeMapper.Add("CPO-PC400W", BacnetControllerType.CPO_PC_400_W);
            _controllerModelNameToTypeMapper.Add("CPO-PC400UW", BacnetControllerType.CPO_PC_400_UW);
            _controllerModelNameToTypeMapper.Add("CPO-PC200", BacnetControllerType.CPO_PC_200);
            _controllerModelNameToTypeMapper.Add("CPO-PC410", BacnetControllerType.CPO_PC_410);
            #endregion
            // The key is spelled "Uknown" exactly as written. Looking up "Unknown" misses this
            // entry but still returns Unknown through the fallback in GetControllerType.
            _controllerModelNameToTypeMapper.Add("Uknown", BacnetControllerType.Unknown);
        }

        /// <summary>
        /// Holds the same 30 DbControllerType values that the Bacnet-to-Db map produces, so every
        /// result of GetDbControllerType other than Default passes IsRpmSupported. A type added to
        /// one collection without the other breaks that match.
        /// </summary>
        static void FillRpmSupportedDbControllerTypeList()
        {
            _rpmSupportedControllerTypes = new List<DbControllerType>();
            _rpmSupportedControllerTypes.Add(DbControllerType.Pegasus);

            _rpmSupportedControllerTypes.Add(DbControllerType.CP_NC1);

            _rpmSupportedControllerTypes.Add(DbControllerType.CPORL1);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORL2);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORL3);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORL4);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORL5);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORL6);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORL7U);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORL8);

            _rpmSupportedControllerTypes.Add(DbControllerType.CPORS1);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORS2);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORS3);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORS4);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORS5);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPORS6);

            _rpmSupportedControllerTypes.Add(DbControllerType.CP_CORE);
            _rpmSupportedControllerTypes.Add(DbControllerType.CP_DIO);
            _rpmSupportedControllerTypes.Add(DbControllerType.CP_REM_AC);
            _rpmSupportedControllerTypes.Add(DbControllerType.CP_REM_UP);
            _rpmSupportedControllerTypes.Add(DbControllerType.CP_FCU);
            _rpmSupportedControllerTypes.Add(DbControllerType.CP_VAV);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPO_VAV2A);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPO_VAV2A_P);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPO_DIO);

            _rpmSupportedControllerTypes.Add(DbControllerType.CPO_PC_400);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPO_PC_400_W);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPO_PC_400_UW);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPO_PC_200);
            _rpmSupportedControllerTypes.Add(DbControllerType.CPO_PC_410);
        }

        /// <summary>
        /// Not every model name has an id: "XL8000-IPC", "CPO-VAV2A-P", "CP-REM-AC" and "CP-REM-UP"
        /// appear only in the model-name map, so they cannot be reached from an id.
        /// </summary>
        static void FillDbControllerTypeIdToNameMapper()
        {
            _dbControllerTypeIdToNameMapper = new Dictionary<int, string>();
            _dbControllerTypeIdToNameMapper.Add(128, "CPO-PC-6A");

            _dbControllerTypeIdToNameMapper.Add(1, "CP-IPC");

            _dbControllerTypeIdToNameMapper.Add(9, "CP-CORE");
            _dbControllerTypeIdToNameMapper.Add(2, "CP-VAV");
            _dbControllerTypeIdToNameMapper.Add(3, "CP-SPC");
            _dbControllerTypeIdToNameMapper.Add(4, "CP-DIO");
            _dbControllerTypeIdToNameMapper.Add(129, "CPO-VAV2A");
            _dbControllerTypeIdToNameMapper.Add(134, "CPO-DIO");

            _dbControllerTypeIdToNameMapper.Add(135, "CPO-RL1");
            _dbControllerTypeIdToNameMapper.Add(136, "CPO-RL2");
            _dbControllerTypeIdToNameMapper.Add(137, "CPO-RL3");
            _dbControllerTypeIdToNameMapper.Add(138, "CPO-RL4");
            _dbControllerTypeIdToNameMapper.Add(139, "CPO-RL5");
            _dbControllerTypeIdToNameMapper.Add(140, "CPO-RL6");
            _dbControllerTypeIdToNameMapper.Add(141, "CPO-RL7U");
            _dbControllerTypeIdToNameMapper.Add(142, "CPO-RL8");
            _dbControllerTypeIdToNameMapper.Add(143, "CPO-RS1");
            _dbControllerTypeIdToNameMapper.Add(144, "CPO-RS2");
            _dbControllerTypeIdToNameMapper.Add(145, "CPO-RS3");
            _dbControllerTypeIdToNameMapper.Add(146, "CPO-RS4");
            _dbControllerTypeIdToNameMapper.Add(147, "CPO-RS5");
            _dbControllerTypeIdToNameMapper.Add(148, "CPO-RS6");

            _dbControllerTypeIdToNameMapper.Add(149, "CPO-PC400");
            _dbControllerTypeIdToNameMapper.Add(150, "CPO-PC400W");
            _dbControllerTypeIdToNameMapper.Add(151, "CPO-PC400UW");
            _dbControllerTypeIdToNameMapper.Add(152, "CPO-PC200");
            _dbControllerTypeIdToNameMapper.Add(153, "CPO-PC410");
        }

        /// <summary>
        /// Returns the shared list itself, not a copy, so anything a caller adds or removes changes
        /// what IsRpmSupported reports for every later caller.
        /// </summary>
        public static List<DbControllerType> GetRpmSupportedControllerTypeMapper()
        {
            return _rpmSupportedControllerTypes;
        }

        /// <summary>
        /// Returns the shared dictionary itself, so a caller's changes also alter the results of
        /// GetControllerType(int).
        /// </summary>
        public static Dictionary<int, string> GetDbControllerTypeIdNameMapper()
        {
            return _dbControllerTypeIdToNameMapper;
        }

        /// <summary>
        /// Dictionary.ContainsKey throws ArgumentNullException on a null modelName. An unmatched or
        /// differently cased name returns Unknown. Example: "CPO-PC410" gives CPO_PC_410.
        /// </summary>
        public static BacnetControllerType GetControllerType(string modelName)
        {
            if (_controllerModelNameToTypeMapper.ContainsKey(modelName))
            {
                return _controllerModelNameToTypeMapper[modelName];
            }

            return BacnetControllerType.Unknown;
        }

        /// <summary>
        /// This overload is selected by the int parameter. Example: 141 gives "CPO-RL7U", while 8
        /// has no entry and gives an empty string.
        /// </summary>
        public static string GetControllerType(int dbControllerTypeId)
        {
            if (_dbControllerTypeIdToNameMapper.ContainsKey(dbControllerTypeId))
            {
                return _dbControllerTypeIdToNameMapper[dbControllerTypeId];
            }

            return string.Empty;
        }

        /// <summary>
        /// Default and any type missing from the list return false.
        /// </summary>
        public static bool IsRpmSupported(DbControllerType dbControllerType)
        {
            return _rpmSupportedControllerTypes.Contains(dbControllerType);
        }

        /// <summary>
        /// A full chain as a worked example: id 150 gives "CPO-PC400W", then
        /// BacnetControllerType.CPO_PC_400_W, then DbControllerType.CPO_PC_400_W, for which
        /// IsRpmSupported is true. An unmatched type returns Default.
        /// </summary>
        public static DbControllerType GetDbControllerType(BacnetControllerType bacnetControllerType)
        {
            if (_bacnetToDbControllerTypeMap.ContainsKey(bacnetControllerType))
            {
                return _bacnetToDbControllerTypeMap[bacnetControllerType];
            }

            return DbControllerType.Default;
        }
    }
}
