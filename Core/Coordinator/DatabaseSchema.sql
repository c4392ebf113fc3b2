-- The tables of the project database: one for each model of the data access layer (004 Models) but ChangedItem,
-- which the entity comparer keeps in memory, and OverviewData, a view of counts. Schema version 1: DatabaseInitialiser keeps this script as version 1
-- in a source database, and DatabaseSetup runs it on a database below that version. Comments here hold no
-- semicolons and no quote marks, because DatabaseSetup splits the script on semicolons outside quotes.

CREATE TABLE "Accumulator" (
    "DataPointId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "MaxPresentValue" float,
    "Scale" float,
    "PreScale" float,
    "PreScaleDivider" float,
    "NotificationClass" integer,
    "NotifyType" integer,
    "TimeDelay" integer,
    "HighLimitEnable" integer,
    "HighLimit" float,
    "LowLimitEnable" integer,
    "LowLimit" float,
    "ToOff" integer,
    "ToNormal" integer,
    "ToFault" integer,
    "AlarmEnable" integer,
    "LimitMonitoringInterval" integer,
    "DefaultValue" integer,
    "TechnicalAddress" varchar
);

CREATE TABLE "AnalogFlag" (
    "DataPointId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "DefaultValue" float
);

CREATE TABLE "AnalogInput" (
    "DataPointId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "CovIncrement" float,
    "HighLimitEnable" integer,
    "HighLimit" float,
    "LowLimitEnable" integer,
    "LowLimit" float,
    "Deadband" float,
    "TerminalAddress" varchar,
    "NotificationClass" integer,
    "NotifyType" integer,
    "SensorOffset" float,
    "RecordTestValue" float,
    "TimeDelay" integer,
    "ToOff" integer,
    "ToNormal" integer,
    "ToFault" integer
);

CREATE TABLE "AnalogOutput" (
    "DataPointId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "TerminalAddress" varchar,
    "RelinquishDefault" float,
    "SafetyPosition" integer,
    "OpenRunTime" integer,
    "CloseRunTime" integer,
    "Hysterisis" float,
    "PwmPeriod" float,
    "UnderdriveRepeatCount" integer,
    "UnderdriveRepeatTime" integer,
    "PowerupSynchronization" integer,
    "Synchronization" integer,
    "CovIncrement" float,
    "TimeDelay" integer,
    "Deadband" float,
    "HighLimitEnable" integer,
    "HighLimit" float,
    "LowLimitEnable" integer,
    "LowLimit" float,
    "ToOff" integer,
    "ToNormal" integer,
    "ToFault" integer,
    "NotificationClass" integer,
    "NotifyType" integer
);

CREATE TABLE "AnalogValue" (
    "DataPointId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "RelinquishDefault" float,
    "CovIncrement" float,
    "TimeDelay" integer,
    "Deadband" float,
    "HighLimitEnable" integer,
    "HighLimit" float,
    "LowLimitEnable" integer,
    "LowLimit" float,
    "ToOff" integer,
    "ToNormal" integer,
    "ToFault" integer,
    "NotificationClass" integer,
    "NotifyType" integer
);

CREATE TABLE "BaseEntity" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer
);

CREATE TABLE "BinaryFlag" (
    "DataPointId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "DefaultValue" integer
);

CREATE TABLE "BinaryInput" (
    "DataPointId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "TerminalAddress" varchar,
    "Polarity" integer,
    "AlarmValue" integer,
    "TimeDelay" integer,
    "ToOff" integer,
    "ToNormal" integer,
    "ToFault" integer,
    "NotificationClass" integer,
    "NotifyType" integer
);

CREATE TABLE "BinaryOutput" (
    "DataPointId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "TerminalAddress" varchar,
    "Polarity" integer,
    "RelinquishDefault" integer,
    "SafetyPosition" integer,
    "AlarmValue" integer,
    "TimeDelay" integer,
    "ToOff" integer,
    "ToNormal" integer,
    "ToFault" integer,
    "NotificationClass" integer,
    "NotifyType" integer
);

CREATE TABLE "BinaryValue" (
    "DataPointId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "RelinquishDefault" integer,
    "AlarmValue" integer,
    "TimeDelay" integer,
    "ToOff" integer,
    "ToNormal" integer,
    "ToFault" integer,
    "NotificationClass" integer,
    "NotifyType" integer
);

CREATE TABLE "Board" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar,
    "BoardType" integer,
    "BoardNumber" integer,
    "ControllerId" integer,
    "ChannelId" integer
);

CREATE TABLE "ChangeTracking" (
    "EntityId" integer NOT NULL,
    "PropertyName" varchar NOT NULL,
    "EntityType" integer NOT NULL,
    "ProjectId" integer,
    "Operation" integer,
    "PropertyNewValue" varchar,
    PRIMARY KEY ("EntityId", "PropertyName", "EntityType")
);

CREATE TABLE "Channel" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "ChannelName" varchar,
    "ControllerId" integer,
    "ChannelNumber" integer
);

CREATE TABLE "CheckoutReasons" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "ReasonDescription" varchar,
    "CheckoutType" integer
);

CREATE TABLE "CheckoutTestHistory" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "DataPointId" integer,
    "TestedBy" varchar,
    "TestedOn" varchar,
    "CheckoutStatusId" integer,
    "CheckoutType" integer,
    "PresentValue" float,
    "RecordTestValue" float,
    "SensorOffset" float,
    "EngineeringUnit" varchar,
    "StateText" varchar,
    "Comment" varchar
);

CREATE TABLE "Controller" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "ControllerName" varchar,
    "ControllerDescription" varchar,
    "ControllerTypeId" integer,
    "InstanceNumber" integer,
    "UniqueId" varchar,
    "IpAddress" varchar,
    "LastBinaryGenerated" varchar,
    "LastBinaryGeneratedSize" varchar,
    "PlantControllerId" integer,
    "ChannelId" integer,
    "SubnetId" integer,
    "PointCheckoutPercentage" integer,
    "WiringCheckoutPercentage" integer,
    "MappedDeviceInstance" integer,
    "InstallationStatus" integer,
    "FunctionalCheckoutPercentage" integer
);

CREATE TABLE "DataPoint" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "DataPointName" varchar,
    "PointDescription" varchar,
    "InstanceId" integer,
    "PointTypeId" integer,
    "PlantId" integer,
    "ControllerId" integer,
    "PointStatusId" integer,
    "WiringStatusId" integer,
    "EngineeringUnit" varchar,
    "DeviceType" varchar,
    "Characteristics" varchar,
    "StateText" varchar,
    "IsVisible" integer
);

CREATE TABLE "DataPointFCPosition" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "ProjectId" integer,
    "PlantId" integer,
    "ControllerId" integer,
    "DataPointId" integer,
    "ParameterPointId" integer,
    "PositionType" integer,
    "IsPinned" integer
);

CREATE TABLE "DataPointGroup" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "ProjectId" integer,
    "OutputDataPointId" integer,
    "InputDataPointIds" varchar,
    "InputParameterPointIds" varchar,
    "ControlLoopId" varchar,
    "PlantId" integer,
    "ControllerId" integer
);

CREATE TABLE "DBVersion" (
    "Version" integer NOT NULL UNIQUE,
    "UpCode" varchar NOT NULL
);

CREATE TABLE "FunctionalCheckoutHistory" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "CheckoutStatus" integer,
    "SOOId" integer,
    "Comment" varchar,
    "TestedOn" varchar,
    "TestedBy" varchar,
    "PlantId" integer,
    "SegmentId" integer
);

CREATE TABLE "FunctionalCheckoutReasonMapper" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "FunctionalCheckoutHistoryId" integer,
    "ReasonId" integer
);

CREATE TABLE "HistoryReasonMapper" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "TestHistoryId" integer,
    "ReasonId" integer
);

CREATE TABLE "InstallChecklist" (
    "ControllerId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "IsControllerInstalled" integer,
    "ControllerInstallationComment" varchar,
    "IsPowerLineInstalled" integer,
    "PowerLineInstallationComment" varchar,
    "IsNetworkInstalled" integer,
    "NetworkInstallationComment" varchar,
    "IsPointWired" integer,
    "PointWiringComment" varchar
);

CREATE TABLE "MultiStateValue" (
    "DataPointId" integer PRIMARY KEY NOT NULL,
    "ProjectId" integer,
    "NoOfStates" integer,
    "RelinquishDefault" integer,
    "AlarmValue" varchar,
    "FaultValue" varchar,
    "TimeDelay" integer,
    "ToOff" integer,
    "ToNormal" integer,
    "ToFault" integer,
    "NotificationClass" integer,
    "NotifyType" integer
);

-- OverviewData is a view: the checkout counts of each project, counted from its controllers, data points
-- (point and wiring status) and sequence of operation steps (functional status). A status that is not
-- passed, failed, unable to test or not required counts as not tested. Installed means InstallationStatus 1.
CREATE VIEW "OverviewData" AS SELECT
    p."Id" AS "Id",
    p."Id" AS "ProjectId",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id") AS "DataPointsCount",
    (SELECT COUNT(*) FROM "SOO" x WHERE x."ProjectId" = p."Id") AS "SOOsCount",
    (SELECT COUNT(*) FROM "Controller" x WHERE x."ProjectId" = p."Id") AS "ControllersCount",
    (SELECT COUNT(*) FROM "Controller" x WHERE x."ProjectId" = p."Id" AND x."InstallationStatus" = 1) AS "InstalledControllersCount",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id" AND x."PointStatusId" = 1) AS "PassedPointCheckoutCount",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id" AND x."PointStatusId" = 2) AS "FailedPointCheckoutCount",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id" AND x."PointStatusId" = 3) AS "UnableToTestPointCheckoutCount",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id" AND x."PointStatusId" = 5) AS "NotRequiredPointCheckoutCount",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id" AND COALESCE(x."PointStatusId", 4) NOT IN (1, 2, 3, 5)) AS "NotTestedPointCheckoutCount",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id" AND x."WiringStatusId" = 1) AS "PassedWiringCheckoutCount",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id" AND x."WiringStatusId" = 2) AS "FailedWiringCheckoutCount",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id" AND x."WiringStatusId" = 3) AS "UnableToTestWiringCheckoutCount",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id" AND x."WiringStatusId" = 5) AS "NotRequiredWiringCheckoutCount",
    (SELECT COUNT(*) FROM "DataPoint" x WHERE x."ProjectId" = p."Id" AND COALESCE(x."WiringStatusId", 4) NOT IN (1, 2, 3, 5)) AS "NotTestedWiringCheckoutCount",
    (SELECT COUNT(*) FROM "SOO" x WHERE x."ProjectId" = p."Id" AND x."CheckoutStatus" = 1) AS "PassedFuncCheckoutCount",
    (SELECT COUNT(*) FROM "SOO" x WHERE x."ProjectId" = p."Id" AND x."CheckoutStatus" = 2) AS "FailedFuncCheckoutCount",
    (SELECT COUNT(*) FROM "SOO" x WHERE x."ProjectId" = p."Id" AND x."CheckoutStatus" = 3) AS "UnableToTestFuncCheckoutCount",
    (SELECT COUNT(*) FROM "SOO" x WHERE x."ProjectId" = p."Id" AND x."CheckoutStatus" = 5) AS "NotRequiredFuncCheckoutCount",
    (SELECT COUNT(*) FROM "SOO" x WHERE x."ProjectId" = p."Id" AND COALESCE(x."CheckoutStatus", 4) NOT IN (1, 2, 3, 5)) AS "NotTestedFuncCheckoutCount"
FROM "Project" p;

CREATE TABLE "ParameterPoint" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "ControllerId" integer,
    "PlantId" integer,
    "Name" varchar,
    "Description" varchar,
    "Unit" varchar,
    "DefaultValue" float,
    "MinValue" float,
    "MaxValue" float,
    "InstanceId" integer
);

CREATE TABLE "PinPointBinding" (
    "PinPointBindingId" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "PinPointBindingGuid" varchar,
    "PinNumber" integer,
    "StateSequence" integer,
    "DataPointId" integer,
    "BaordId" integer,
    "ProjectId" integer
);

CREATE TABLE "Plant" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "PlantName" varchar,
    "ControllerId" integer,
    "FunctionalCheckoutPercentage" integer
);

CREATE TABLE "Project" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectName" varchar,
    "ProjectDescription" varchar,
    "IsSynced" integer,
    "LastSyncedDateTime" varchar
);

CREATE TABLE "ProjectVersion" (
    "ProjectId" integer PRIMARY KEY NOT NULL,
    "CurrentVersionId" varchar,
    "CloudVersionId" integer
);

CREATE TABLE "Segment" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "PlantId" integer,
    "Name" varchar,
    "ControllerId" integer,
    "TypicalSegmentGuid" varchar,
    "FunctionalCheckoutPercentage" integer
);

CREATE TABLE "SOO" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "SegmentId" integer,
    "PlantId" integer,
    "Text" varchar,
    "CheckoutStatus" integer,
    "DisplayPosition" integer,
    "LibOptionId" varchar
);

CREATE TABLE "Subnet" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "Guid" varchar NOT NULL,
    "ProjectId" integer,
    "SubnetName" varchar,
    "SubnetDescription" varchar
);

CREATE TABLE "User" (
    "Id" integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    "FirstName" varchar,
    "LastName" varchar,
    "Email" varchar
);
