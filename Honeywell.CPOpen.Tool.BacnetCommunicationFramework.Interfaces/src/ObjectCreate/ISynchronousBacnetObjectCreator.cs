using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate
{
    /// <summary>
    /// This class defines interface for Bacnet object creation.
    /// </summary>
    public interface ISynchronousBacnetObjectCreator
    {
        /// <summary>
        /// To Create object of a device.
        /// </summary>
        /// <param name="bacnetDevice">The device for which the object is to be created.</param>
        /// <param name="objectId">The ObjectId of the object.</param>
        /// <param name="initialPropValues">Initial property of the objects.</param>
        /// <returns>True if the object creation is successful otherwise false.</returns>
        bool CreateObject(BacnetDevice bacnetDevice, uint objectId, IList<BacnetProperty> initialPropValues);

        /// <summary>
        /// Creates the trend object.
        /// </summary>
        /// <param name="objectName">Name of the object.</param>
        /// <param name="description">The description.</param>
        /// <param name="device">The device.</param>
        /// <param name="pointObjectId">The point object id.</param>
        /// <param name="propertyId">The property id.</param>
        bool CreateTrendObject(string objectName, string description, BacnetDevice device, uint pointObjectId, uint propertyId);

        /// <summary>
        /// Gets the new object id.
        /// </summary>
        /// <value>
        /// The new object id.
        /// </value>
        uint NewObjectId { get; }

        /// <summary>
        /// To Delete an object for a device.
        /// </summary>
        /// <param name="device">The device which the object is to be deleted.</param>
        /// <param name="objectId">The ObjectId of the object.</param>
        /// <returns>True if the object deletion is successful otherwise false.</returns>
        bool Delete(BacnetDevice device, uint objectId);
    }
}
