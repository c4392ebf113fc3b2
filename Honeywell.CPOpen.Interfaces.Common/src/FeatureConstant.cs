/*
 * Names licensed features by string, as compile-time constants in one static class carrying the
 * IgnoreQualityCheck marker. Because they are const, their values are copied into any calling
 * assembly when it compiles, so a changed value only reaches callers after they are rebuilt.
 */
using Honeywell.CPOpen.Interfaces.Common.Quality;

namespace Honeywell.CPOpen.Interfaces.Common
{
    [IgnoreQualityCheck]
    public static class FeatureConstant
    {
        /// <summary>
        /// Several constant names differ from their values. Simulation holds "OfflineSimulation"
        /// and LiveStudio holds "OnlineSimulation", and any string comparison uses the value.
        /// </summary>
        public const string Simulation = "OfflineSimulation";
        public const string LiveStudio = "OnlineSimulation";
        public const string LTICCopyReplicate = "LTICCopyReplicate";
        public const string LTICMasterFollower = "LTICMasterFollower";
        public const string LTICCopyReplicateStandardLibrary = "LTICCopyReplicateStandardLibrary";
        public const string LTICCopyReplicateCustomLibrary = "LTICCopyReplicateCustomLibrary";
        public const string ViewLibrary = "ViewLibrary";
        public const string BackUpStandardLibrary = "BackUpStandardLibrary";
        public const string ModifyStandardLibrary = "ModifyStandardLibrary";
        public const string RestoreStandardLibrary = "RestoreStandardLibrary";
        public const string BackUpCustomLibrary = "BackUpCustomLibrary";
        public const string ModifyCustomLibrary = "ModifyCustomLibrary";
        public const string RestoreCustomLibrary = "RestoreCustomLibrary";
        public const string StandardLibraryUser ="StandardLibraryUser";
        public const string LaunchStudio = "LaunchStudio";
        public const string LaunchOnline = "LaunchOnline";
        /// <summary>
        /// The value carries a Tool suffix that the constant name lacks.
        /// </summary>
        public const string PasswordRecovery = "PasswordRecoveryTool";
        public const string CreateDeleteControlloop = "CreateDeleteControlloop";
        public const string RestoreCpapMacros = "RestoreCpapMacros";
        public const string FullAccessToControlloop = "FullAccessToControlloop";
        public const string UseLibrary = "UseLibrary";
        public const string ReverseEngineering = "ReverseEngineering";
        public const string UploadCompare="UploadCompare";
        public const string MigrateProject = "MigrateProject";
        /// <summary>
        /// Abbreviated name; the value is the full "ThirdPartyImport".
        /// </summary>
        public const string TpImport = "ThirdPartyImport";
        public const string ModbusImport = "ModbusImport";
        public const string Localization = "Localization";
        public const string DmbExport = "DmbExport";
        public const string CleanUpPointReference = "CleanUpPointReference";
        /// <summary>
        /// The constant is named ControllerRedundnacy while its value reads "ControllerRedundancy".
        /// Code refers to the name, but comparisons see the value.
        /// </summary>
        public const string ControllerRedundnacy = "ControllerRedundancy";
        public const string ProjectMerge = "ProjectMerge";
        public const string CreateDeleteSegment = "CreateDeleteSegment"; //023775: Feature to support N6 controllers 
    }
}
