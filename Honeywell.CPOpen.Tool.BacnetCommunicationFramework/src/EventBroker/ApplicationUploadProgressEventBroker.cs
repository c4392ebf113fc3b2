/*
 * Event broker for application upload progress; it adds no behaviour to BacnetEventBroker and only
 * exposes it under the upload-progress interface.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File;
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.EventBroker
{
    
    public class ApplicationUploadProgressEventBroker : BacnetEventBroker, IApplicationUploadProgressEventBroker
    {
        public ApplicationUploadProgressEventBroker()
        {

        }
    }
}
