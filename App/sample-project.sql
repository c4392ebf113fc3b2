-- A small project whose controllers are the ones in stubs/bacstack/devices.txt: one plant controller
-- (instance 1001) with one channel and two unitary controllers (2001, 2002), and one unitary controller
-- (2003) that no device answers for. Load it into the settings' database after a first start:
--   sqlite3 App/bin/Debug/net10.0/data/ics.db < App/sample-project.sql
INSERT INTO "Project" ("Id", "Guid", "ProjectName", "ProjectDescription", "IsSynced") VALUES (1, 'a1b6d6f0-0000-4000-8000-000000000001', 'Sample building', 'Stand-in controllers', 0);
INSERT INTO "Subnet" ("Id", "Guid", "ProjectId", "SubnetName", "SubnetDescription") VALUES (1, 'a1b6d6f0-0000-4000-8000-000000000011', 1, 'Floor 1', 'BACnet/IP subnet');
INSERT INTO "Controller" ("Id", "Guid", "ProjectId", "ControllerName", "ControllerDescription", "ControllerTypeId", "InstanceNumber", "UniqueId", "IpAddress", "PlantControllerId", "ChannelId", "SubnetId", "PointCheckoutPercentage", "WiringCheckoutPercentage", "MappedDeviceInstance", "InstallationStatus", "FunctionalCheckoutPercentage")
VALUES (1, 'a1b6d6f0-0000-4000-8000-000000000021', 1, 'PLANT-1001', 'Air handling plant', 149, 1001, '', '127.0.0.1', 0, NULL, 1, 0, 0, 0, 0, 0);
INSERT INTO "Channel" ("Id", "Guid", "ProjectId", "ChannelName", "ControllerId", "ChannelNumber") VALUES (1, 'a1b6d6f0-0000-4000-8000-000000000031', 1, 'Channel 1', 1, 1);
INSERT INTO "Controller" ("Id", "Guid", "ProjectId", "ControllerName", "ControllerDescription", "ControllerTypeId", "InstanceNumber", "UniqueId", "IpAddress", "PlantControllerId", "ChannelId", "SubnetId", "PointCheckoutPercentage", "WiringCheckoutPercentage", "MappedDeviceInstance", "InstallationStatus", "FunctionalCheckoutPercentage")
VALUES (2, 'a1b6d6f0-0000-4000-8000-000000000022', 1, 'VAV-2001', 'Office 101', 2, 2001, '', '0.0.0.0', 1, 1, 1, 0, 0, 0, 0, 0);
INSERT INTO "Controller" ("Id", "Guid", "ProjectId", "ControllerName", "ControllerDescription", "ControllerTypeId", "InstanceNumber", "UniqueId", "IpAddress", "PlantControllerId", "ChannelId", "SubnetId", "PointCheckoutPercentage", "WiringCheckoutPercentage", "MappedDeviceInstance", "InstallationStatus", "FunctionalCheckoutPercentage")
VALUES (3, 'a1b6d6f0-0000-4000-8000-000000000023', 1, 'VAV-2002', 'Office 102', 2, 2002, '', '0.0.0.0', 1, 1, 1, 0, 0, 0, 0, 0);
INSERT INTO "Controller" ("Id", "Guid", "ProjectId", "ControllerName", "ControllerDescription", "ControllerTypeId", "InstanceNumber", "UniqueId", "IpAddress", "PlantControllerId", "ChannelId", "SubnetId", "PointCheckoutPercentage", "WiringCheckoutPercentage", "MappedDeviceInstance", "InstallationStatus", "FunctionalCheckoutPercentage")
VALUES (4, 'a1b6d6f0-0000-4000-8000-000000000024', 1, 'VAV-2003', 'Office 103', 2, 2003, '', '0.0.0.0', 1, 1, 1, 0, 0, 0, 0, 0);
