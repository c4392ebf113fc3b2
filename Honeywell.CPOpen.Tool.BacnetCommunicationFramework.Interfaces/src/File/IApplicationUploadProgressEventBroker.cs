namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File
{
    using System;

    /// <summary>
    /// This class holds the api to broadcast the events of the application upload progress event
    /// </summary>
    public interface IApplicationUploadProgressEventBroker
    {  
        /// <summary>
        /// The api to subscribe the application upload progress events 
        /// </summary>
        /// <typeparam name="T">The Event type this consumer is interested in listening to, e.g. ApplicationUploadCompleteEventArgs will be recieved only by consumers who have subscribed for this event</typeparam>
        /// <param name="callback">the action to get called on receiving the event data from the application upload echannel service to the consumer</param>
        /// <returns>A subscription token</returns>
        EventSubscriptionToken Subscribe<T>(Action<T> callback);

        /// <summary>
        /// The api to publish the application upload progress events 
        /// </summary>
        /// <typeparam name="T">The ApplicationUploadProgressEventArgs type that contains the event payload</typeparam>
        /// <param name="eventArgs">the event arguments to be published to the consumers</param>
        void Publish<T>(T eventArgs);

        /// <summary>
        /// The api to unsubscribe the application upload progress events 
        /// </summary>
        /// <param name="subscriptionToken">The subscriptionToken that was returned while subscribing to the events</param>
        /// <returns>A boolean value if the unsubcription happened successfully, otherwise not</returns>
        bool Unsubscribe(EventSubscriptionToken subscriptionToken);
    }
}
