/*
 * Declares one parameterless hook through which a type subscribes to change tracking.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Interfaces
{
    public interface IChangeTrackerSubscriber
    {
        void SubscribeChangeTracking();
    }
}
