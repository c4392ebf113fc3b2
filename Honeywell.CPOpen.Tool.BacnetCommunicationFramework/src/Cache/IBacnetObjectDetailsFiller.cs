/*
 * Fills a BACnet object's details from XML chosen by device model name, using the given filler
 * dependencies.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache
{
    public interface IBacnetObjectDetailsFiller
    {
        void FillDetailsFromXml(string modelName, DetailsFillerDependencies detailsFillerDependencies, BacnetObject bacnetObject);
    }
}
