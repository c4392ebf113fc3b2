/*
 * Declares storing name-value pairs and looking up a device's byte order from its model name and
 * firmware version.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IEndiannessRetreiver
    {
        void Store(IDictionary<string, string> namveValueCollection);

        Endian GetEndianess(string modelName, double firmwareVersion);
    }
}
