namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    using Honeywell.CPOpen.Interfaces.Common;

    /// <summary>
    /// The BACnet property identifiers the framework reads and writes; each number is the wire value of
    /// <see cref="BacNetPropertyType"/>.
    /// </summary>
    public enum BacnetPropertyType
    {
        /// <summary>Application_Software_Version.</summary>
        ApplicationSoftwareVersion = BacNetPropertyType.application_software_version,

        /// <summary>Configuration_Files.</summary>
        ConfigurationFiles = BacNetPropertyType.configuration_files,

        /// <summary>Description.</summary>
        Description = BacNetPropertyType.description,

        /// <summary>File_Access_Method.</summary>
        FileAccessMethod = BacNetPropertyType.file_access_method,

        /// <summary>File_Size.</summary>
        FileSize = BacNetPropertyType.file_size,

        /// <summary>File_Type.</summary>
        FileType = BacNetPropertyType.file_type,

        /// <summary>Firmware_Revision.</summary>
        FirmwareRevision = BacNetPropertyType.firmware_revision,

        /// <summary>Log_Device_Object_Property.</summary>
        LogDeviceObjectProperty = BacNetPropertyType.log_device_object_property,

        /// <summary>Max_APDU_Length_Accepted.</summary>
        MaxApduLengthAccepted = BacNetPropertyType.max_apdu_length_accepted,

        /// <summary>Max_Pres_Value.</summary>
        MaxPresValue = BacNetPropertyType.max_pres_value,

        /// <summary>Model_Name.</summary>
        ModelName = BacNetPropertyType.model_name,

        /// <summary>Object_List.</summary>
        ObjectList = BacNetPropertyType.object_list,

        /// <summary>Object_Name.</summary>
        ObjectName = BacNetPropertyType.object_name,

        /// <summary>Present_Value.</summary>
        PresentValue = BacNetPropertyType.dimens_60,

        /// <summary>Priority_Array.</summary>
        PriorityArray = BacNetPropertyType.priority_array,

        /// <summary>Protocol_Services_Supported.</summary>
        ProtocolServicesSupported = BacNetPropertyType.protocol_services_supported,

        /// <summary>System_Status.</summary>
        SystemStatus = BacNetPropertyType.system_status
    }
}
