/*
 * Persists the change-tracking rows carried by ChangeTrackerUpdateEvent. SubscribeChangeTracking
 * registers the private handler on the shared event aggregator. Each event is unwrapped and its
 * list passed to the public InsertInChangeTracking, which callers can also use directly. For each
 * item, the repository is searched by project id, entity id, entity type and property name. A
 * match is updated with the new value; otherwise the item is inserted. As a result, a later change
 * to an already tracked property overwrites the stored value instead of adding a row.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using SQLite.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Database
{
    /// <summary>
    /// Class to subscribe change tracking event
    /// </summary>
    public class ChangeTrackerSubscriber : IChangeTrackerSubscriber
    {
        /// <summary>
        /// Change tracking repository
        /// </summary>
        private IRepository<ChangeTracking> _changeTrackingRepository;

        /// <summary>
        /// Constructor of Change tracking subscriber
        /// </summary>
        /// <param name="changeTracking">Change tracking Repository</param>
        public ChangeTrackerSubscriber(
            IRepository<ChangeTracking> changeTracking)
        {
            _changeTrackingRepository = changeTracking;
        }

        /// <summary>
        /// Method to subscribe change tracking
        /// </summary>
        public void SubscribeChangeTracking()
        {
            IEventAggregator eventAggregator = EventAggregator.GetInstance;
            // The HasSubscribed check keeps repeated calls from registering the same handler
            // again, which would otherwise process each published event more than once.
            if (!eventAggregator.HasSubscribed<ChangeTrackerUpdateEvent>(InsertInChangeTracking))
            {
                eventAggregator.Subscribe<ChangeTrackerUpdateEvent>(InsertInChangeTracking);
            }
        }

        /// <summary>
        /// Method to insert item in change tracking
        /// </summary>
        /// <param name="obj">Change tracking items</param>
        private void InsertInChangeTracking(ChangeTrackerUpdateEvent obj)
        {
            // Adapts the single-event signature the aggregator delivers to the list-based
            // overload.
            this.InsertInChangeTracking(obj.ChangeTrackings);
        }

        /// <summary>
        /// Method to insert list in change tracking
        /// </summary>
        /// <param name="changeTrackingItemList">List of change tracking items</param>
        public void InsertInChangeTracking(IList<ChangeTracking> changeTrackingItemList)
        {
            foreach (var item in changeTrackingItemList)
            {
                // Runs for every item ahead of its lookup. The lookup matches on the four key
                // fields only, so Operation plays no part in finding an existing row.
                _changeTrackingRepository.NewQuery();
                var itemList = _changeTrackingRepository.Where(x => x.ProjectId == item.ProjectId && x.EntityId == item.EntityId && x.EntityType == item.EntityType && x.PropertyName == item.PropertyName).FirstOrDefault();

                if (itemList != null)
                {
                    // The replacement row takes its key fields and Operation from the stored row
                    // and only the value from the incoming item. For example, a property first
                    // recorded with Operation.Add and later changed through an update keeps
                    // Operation.Add and ends up holding the latest value.
                    _changeTrackingRepository.Update(new ChangeTracking
                    {
                        ProjectId = itemList.ProjectId,
                        EntityId = itemList.EntityId,
                        EntityType = itemList.EntityType,
                        Operation = itemList.Operation,
                        PropertyName = itemList.PropertyName,
                        PropertyNewValue = item.PropertyNewValue
                    }, null);

                    Logger.Info("ChangeTracking", () =>
                    string.Format("Updated change tracking for entity {0} with ID {1}, property {2} and Value {3}", item.EntityType, itemList.EntityId, itemList.PropertyName, item.PropertyNewValue));
                }
                else
                {
                    // No stored row matches, so the incoming item is inserted unchanged, keeping
                    // its own Operation and value.
                    _changeTrackingRepository.Insert(item, false);
                    Logger.Info("ChangeTracking", () =>
                    string.Format("Inserted change tracking for entity {0} with ID {1}, property {2} and Value {3}", item.EntityType, item.EntityId, item.PropertyName, item.PropertyNewValue));
                }
            }
        }
    }
}
