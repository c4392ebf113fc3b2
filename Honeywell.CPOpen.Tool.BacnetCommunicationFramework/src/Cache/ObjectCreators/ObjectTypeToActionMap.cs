/*
 * Holds two delegates for one kind of child object: one that finds a child of a device by instance
 * id, one that creates it.
 */
using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.ObjectCreators
{
    internal class ObjectTypeToActionMap
    {
        public Func<BacnetDevice, uint, BacnetObject> Retreiver { get; set; }

        /// <summary>
        /// Unlike Retreiver, this also receives the object type.
        /// </summary>
        public Func<BacnetDevice, uint, BacnetObjectType, BacnetObject> Creator { get; set; }
    }
}
