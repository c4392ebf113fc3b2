/*
 * Turns entity changes into ChangeTracking rows and publishes them on the event aggregator instead
 * of storing them itself. UpdateChangeTrackingItems diffs an old and a new entity through the
 * entity comparer. InsertChangeTrackingItems takes every value the comparer reports for a new
 * entity. Both pass the result to CreateChangeTrackingObjectList, with Operation.Update or
 * Operation.Add respectively. Each public call first stores the entity's ProjectId in _projectId,
 * which the list builder stamps on every row, so those two steps must stay in that order.
 * ChangeTrackerSubscriber picks up the published events and persists them.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using System;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Database
{
    /// <summary>
    /// Change Tracker Implementation
    /// </summary>
    public class ChangeTracker : IChangeTracker
    {
        /// <summary>
        /// Global eventAggregator object
        /// </summary>
        private IEventAggregator eventAggregator;

        /// <summary>
        /// Global entityComparer object
        /// </summary>
        private IEntityComparer _entityComparer;

        /// <summary>
        /// Variable to hold projectId
        /// </summary>
        private int _projectId;

        /// <summary>
        /// Constructor of changeTracker
        /// </summary>
        /// <param name="entityComparer">EntityComparer object</param>
        public ChangeTracker(IEntityComparer entityComparer)
        {
            // Both this class and ChangeTrackerSubscriber fetch the aggregator through
            // EventAggregator.GetInstance, which is how events published here reach the
            // subscriber's handler.
            eventAggregator = EventAggregator.GetInstance;
            _entityComparer = entityComparer;
        }

        /// <summary>
        /// Private method to create change tracking object list 
        /// </summary>
        /// <param name="changedItems">Changed Items</param>
        /// <param name="entityType">Entity Type</param>
        /// <param name="operation">Type of operation done</param>
        /// <returns>List of Change tracking updated items</returns>
        private IList<ChangeTracking> CreateChangeTrackingObjectList(IList<ChangedItem> changedItems, EntityType entityType, Operation operation)
        {
            // Builds one row per changed item. Each row copies the item's entity id, property name
            // and new value, and adds the shared entity type, the operation and the _projectId
            // captured by the caller. An empty input yields an empty list.
            List<ChangeTracking> itemList = new List<ChangeTracking>();
            
            foreach (var item in changedItems)
            {
                ChangeTracking changeTrackingItem = new ChangeTracking();
                changeTrackingItem.EntityId = item.EntityId;
                changeTrackingItem.EntityType = entityType;
                changeTrackingItem.Operation = operation;
                changeTrackingItem.PropertyName = item.PropertyName;
                changeTrackingItem.PropertyNewValue = item.PropertyNewValue;
                changeTrackingItem.ProjectId = _projectId;
                itemList.Add(changeTrackingItem);
            }
            return itemList;
        }

        /// <summary>
        /// Method to check change tracking items
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="entity">Entity</param>
        /// <param name="oldEntity">OldEntity</param>
        /// <returns>Bool</returns>
        public bool UpdateChangeTrackingItems<T>(T entity, T oldEntity) where T : BaseEntity
        {
            string entityType = entity.GetType().Name;
            // Must be set before CreateChangeTrackingObjectList runs, because that method reads
            // the project id from this field rather than from a parameter. The field is instance
            // state that is overwritten on every call.
            _projectId = entity.ProjectId;
            // Compares oldEntity against entity. An empty result means nothing changed, so the
            // method reports success without publishing anything.
            var changedItems = _entityComparer.Compare<T>(oldEntity, entity);
            if (changedItems.Count == 0)
            {
                return true;
            }

            EntityHelper helper = new EntityHelper();

            // An ArgumentException raised while resolving the entity type or while building and
            // publishing the list is logged as fatal and turned into a false result. Exceptions of
            // any other type propagate to the caller.
            try
            {
                // The runtime type name is mapped to an EntityType by the helper. For example, a
                // Segment instance is looked up as "Segment", so a subclass passed as T is tracked
                // under its own name rather than T's.
                var changeTrackingItemList = CreateChangeTrackingObjectList(changedItems, helper.GetEntityType(entityType), Operation.Update);
                if (changeTrackingItemList.Count > 0)
                {
                    eventAggregator.PublishAsync<ChangeTrackerUpdateEvent>(new ChangeTrackerUpdateEvent() { ChangeTrackings = changeTrackingItemList 
                    });
                }
            }
            catch (ArgumentException argumentException)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", argumentException.Message, argumentException.StackTrace, TimeProvider.GetCurrentTime()));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Method to insert change tracking items
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="entity">BaseEntity</param>
        /// <returns>Bool</returns>
        public bool InsertChangeTrackingItems<T>(T entity) where T : BaseEntity
        {
            string entityType = entity.GetType().Name;
            _projectId = entity.ProjectId;
            // Unlike the update path, nothing is diffed here. Every property value the comparer
            // reports for the new entity becomes a row tagged Operation.Add, with its entity type
            // resolved through GetEntityTypeForInsert instead of GetEntityType.
            var changedItems = _entityComparer.GetEntityValues<T>(entity);
            if (changedItems.Count == 0)
            {
                return true;
            }

            EntityHelper helper = new EntityHelper();

            try
            {
                var changeTrackingItemList = CreateChangeTrackingObjectList(changedItems, helper.GetEntityTypeForInsert(entityType), Operation.Add);
                if (changeTrackingItemList.Count > 0)
                {
                    eventAggregator.PublishAsync<ChangeTrackerUpdateEvent>(new ChangeTrackerUpdateEvent()
                    {
                        ChangeTrackings = changeTrackingItemList
                    });
                }
            }
            catch (ArgumentException argumentException)
            {
                Logger.Fatal("Exception", () => string.Format("Message: {0}\n Stacktrace: {1} at time {2}", argumentException.Message, argumentException.StackTrace, TimeProvider.GetCurrentTime()));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Method to Initiate change tracker
        /// </summary>
        /// <param name="projectId">Project Id</param>
        public void Initiate(int projectId)
        {
            
        }
    }
}
