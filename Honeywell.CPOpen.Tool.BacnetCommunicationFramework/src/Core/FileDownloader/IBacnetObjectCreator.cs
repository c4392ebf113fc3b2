/*
 * Creates an object on a device with initial property values, or deletes one by device instance
 * and object ID. Each outcome arrives through its own result callback.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Core.FileDownloader {
    public interface IBacnetObjectCreator {

        void CreatObject(BacnetDevice bacnetDevice, uint objectId, IList<BacnetProperty> initialPropertyValues, Action<ObjectCreateResult> callBackAction);
        void Delete(uint deviceInstance, uint objectId, Action<ObjectDeleteResult> onObjectDelect);
    }
}
