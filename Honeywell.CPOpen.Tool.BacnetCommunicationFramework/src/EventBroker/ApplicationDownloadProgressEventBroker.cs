/*
 * Event broker for application download progress; it adds no behaviour to BacnetEventBroker and
 * only exposes it under the download-progress interface.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.EventBroker
{
    
    public class ApplicationDownloadProgressEventBroker:BacnetEventBroker, IApplicationDownloadProgressEventBroker
    {
        public ApplicationDownloadProgressEventBroker()
        {

        }
    }
}
