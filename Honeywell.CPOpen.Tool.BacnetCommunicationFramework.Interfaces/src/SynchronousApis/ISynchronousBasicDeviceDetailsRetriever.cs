namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis
{
    using System.Collections.Generic;
    using BacnetObjects;

    /// <summary>
    /// This class defines the interface for DetailsRetriever.
    /// </summary>
    public interface ISynchronousBasicDeviceDetailsRetriever
    {
        /// <summary>
        /// To Discover a device with the given device Id
        /// </summary>
        /// <param name="instanceId">The instance Id of the device to be discovered.</param>
        /// <returns>
        /// True if the device is found otherwise false.
        /// </returns>
        bool DiscoverDevice(uint instanceId);

        /// <summary>
        /// To Get the model name of a specific device.
        /// </summary>
        /// <param name="device">The device object which contains required information to discover in the network.</param>
        /// <returns>The <see cref="BacnetProperty"/>, if read was failed returns null.</returns>
        BacnetProperty GetDeviceModelName(BacnetDevice device);

        /// <summary>
        /// To Get the Object Name of a specific device.
        /// </summary>
        /// <param name="device">The device object which contains required information to discover in the network.</param>
        /// <returns>The <see cref="BacnetProperty"/>, if read was failed returns null.</returns>    
        BacnetProperty GetDeviceName(BacnetDevice device);

        /// <summary>
        /// To Initialize the properties of required for commissioning for a particular device
        /// </summary>
        /// <param name="device">The device which requires its properties to be initialized.</param>
        /// <param name="modelName"> The corresponding model</param>
        void InitializeDevice(BacnetDevice device,string modelName);

        /// <summary>
        /// To Get the firmware version of a specific device.
        /// </summary>
        /// <param name="instanceId">The device instance Id to define the device.</param>
        /// <returns>The <see cref="BacnetProperty"/>, if read was failed returns null.</returns>
        BacnetProperty GetDeviceFirmwareVersion(uint instanceId);

        /// <summary>
        /// To Get the application version of a specific device.
        /// </summary>
        /// <param name="instanceId">The device instance Id to define the device.</param>
        /// <returns>The <see cref="BacnetProperty"/>, if read was failed returns null.</returns>
        BacnetProperty GetDeviceApplicationVersion(uint instanceId);

        /// <summary>
        /// To Get the Device Status of a specific device.
        /// </summary>
        /// <param name="instanceId">The device instance Id to define the device.</param>
        /// <returns>The <see cref="BacnetProperty"/>, if read was failed returns null.</returns>
        BacnetProperty GetDeviceStatus(uint instanceId);

        /// <summary>
        /// To Get a device object with the device instance Id.
        /// </summary>
        /// <param name="instanceId">The device instance Id to define the device.</param>
        /// <returns>The <see cref="BacnetDevice"/>, if failed returns null.</returns>
        BacnetDevice GetDevice(uint instanceId);

        /// <summary>
        /// To Get device property value with specific property type and name.
        /// </summary>
        /// <param name="device">The device which on to get the property from.</param>
        /// <param name="bacnetPropertyType">The bacnet property type.</param>
        /// <param name="propertyName">The propertyName of the property from the particular device.</param>
        /// <returns>The <see cref="BacnetProperty"/> with the specified name from the specific device, if failed returns null.</returns>
        BacnetProperty GetDeviceProperty(BacnetDevice device, BacnetPropertyType bacnetPropertyType, string propertyName);

        /// <summary>
        /// To Get the max APDU Length accepted of the particular device.
        /// </summary>
        /// <param name="device">The device on which the MaxAPDULenghtAccepted to be read from.</param>
        /// <returns>The <see cref="BacnetProperty"/> returns null if the read failed.</returns>
        BacnetProperty GetMaxApduLengthAccepted(BacnetDevice device);

        /// <summary>
        /// To Get multiple properties by using ReadPropertyMultiple.
        /// </summary>
        /// <param name="listofPropsToread">The list of properties to be read.</param>
        /// <param name="device">The device on which the properties to be read from.</param>
        /// <returns>Array of read properties including null indicating failure in read service.</returns>
        BacnetProperty[] GetProperties(IList<BacnetProperty> listofPropsToread, BacnetDevice device);

        /// <summary>
        /// Read Bacnet property from device.
        /// </summary>
        /// <param name="device">Device from which the property is to be read</param>
        /// <param name="bacnetPropertyToRead">Property that is to be read.</param>
        /// <returns>Read property or null for failure in read service.</returns>
        BacnetProperty GetBacnetProperty(BacnetDevice device, BacnetProperty bacnetPropertyToRead);

        /// <summary>
        /// Write Bacnet property to Device.
        /// </summary>
        /// <param name="bacnetProperty">Property to be written.</param>
        /// <param name="device">Device on which the property is to be written.</param>
        /// <returns>True is write is successful otherwise False.</returns>
        bool SetDeviceProperty(BacnetProperty bacnetProperty,BacnetDevice device);

        /// <summary>
        /// Sends the time sync service.
        /// </summary>
        /// <param name="deviceInstance">The device instance.</param>
        /// <param name="isutctime">if set to <c>true</c> [isutctime].</param>
        void SendTimeSync(uint deviceInstance, bool isutctime);
    }
}
