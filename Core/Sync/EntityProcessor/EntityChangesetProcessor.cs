using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor
{
    /// <summary>
    /// Maps the values of a changeset item onto the database entity T, named as T's properties. An item names its
    /// entity and the entity's parents by guid: a parent key (a property marked as foreign key, or one the processor
    /// names) holds the parent's guid in the item and its id in the database. A row keyed by its parent's key (a
    /// point type's row by its data point) has the parent's guid as the item's entity id.
    /// </summary>
    public abstract class EntityChangesetProcessor<T> : IChangesetEntityProcessor where T : BaseEntity, new()
    {
        private const string ProjectKey = "ProjectId";

        private Dictionary<string, Type> _parentKeys;

        /// <summary>
        /// The entity type of the items it handles.
        /// </summary>
        public abstract EntityType EntityType { get; }

        /// <summary>
        /// The parent key that is the row's primary key, or null when the row has a guid of its own.
        /// </summary>
        protected virtual string KeyProperty
        {
            get { return null; }
        }

        /// <summary>
        /// Parent keys that the entity does not mark as foreign keys, with the parent's type.
        /// </summary>
        protected virtual IDictionary<string, Type> SpecialKeys
        {
            get { return new Dictionary<string, Type>(); }
        }

        private IEntityOperationHandler<T> Handler
        {
            get { return InversionOfControlWrapper.GetInstance().Create<IEntityOperationHandler<T>>(); }
        }

        private Dictionary<string, Type> ParentKeys
        {
            get
            {
                if (_parentKeys == null)
                {
                    _parentKeys = typeof(T).GetProperties()
                        .Select(x => new { x.Name, Attribute = x.GetCustomAttributesData().FirstOrDefault(a => a.AttributeType.Name == "CustomForeignKeyAttribute") })
                        .Where(x => x.Attribute != null)
                        .ToDictionary(x => x.Name, x => (Type) x.Attribute.ConstructorArguments[0].Value);
                    foreach (var key in SpecialKeys)
                    {
                        _parentKeys[key.Key] = key.Value;
                    }
                }

                return _parentKeys;
            }
        }

        public virtual bool CanProcess(ChangesetItem item)
        {
            return item.EntityType == EntityType;
        }

        public void Process(ChangesetItem item, int projectId)
        {
            var entity = Find(item.EntityId.ToString());
            if (item.Operation == Operation.Delete)
            {
                if (entity != null)
                {
                    Handler.Delete(entity);
                }

                return;
            }

            var isNew = entity == null;
            if (isNew)
            {
                entity = new T();
                if (KeyProperty == null)
                {
                    entity.Guid = item.EntityId.ToString();
                }
                else
                {
                    typeof(T).GetProperty(KeyProperty).SetValue(entity, ResolveId(ParentKeys[KeyProperty], item.EntityId.ToString()));
                }

                SetProject(entity, projectId);
            }

            var values = new Dictionary<string, string>();
            foreach (var pair in item.Values ?? new Dictionary<string, string>())
            {
                Type parent;
                if (pair.Key == ProjectKey || pair.Key == KeyProperty)
                {
                    continue;
                }

                if (ParentKeys.TryGetValue(pair.Key, out parent))
                {
                    var property = typeof(T).GetProperty(pair.Key);
                    var id = ResolveId(parent, pair.Value);
                    property.SetValue(entity, id == 0 && property.PropertyType == typeof(int?) ? (int?) null : id);
                }
                else
                {
                    values[pair.Key] = pair.Value;
                }
            }

            if (!InversionOfControlWrapper.GetInstance().Create<IObjectExtractor>().UpdateObject(values, entity))
            {
                Logger.Warn("Sync", () => string.Format("{0} {1}: some values were not taken", EntityType, item.EntityId));
            }

            if (!Handler.Save(entity, isNew))
            {
                throw new InvalidOperationException(string.Format("{0} {1} could not be saved", EntityType, item.EntityId));
            }
        }

        public ChangesetItem CreateChangesetItem(int entityId, Operation operation, IDictionary<string, string> values)
        {
            var guid = KeyProperty == null ? Handler.GetGuidById(entityId) : HandlerOf(ParentKeys[KeyProperty]).GetGuidById(entityId);
            if (guid == null)
            {
                return null;
            }

            var itemValues = new Dictionary<string, string>();
            foreach (var pair in values)
            {
                Type parent;
                int id;
                itemValues[pair.Key] = ParentKeys.TryGetValue(pair.Key, out parent)
                    ? (int.TryParse(pair.Value, out id) && id != 0 ? HandlerOf(parent).GetGuidById(id) : null) ?? string.Empty
                    : pair.Value;
            }

            return new ChangesetItem { EntityId = Guid.Parse(guid), EntityType = EntityType, Operation = operation, Values = itemValues };
        }

        public virtual void DeleteProjectRows(int projectId)
        {
            Handler.DeleteByProjectId(projectId);
        }

        /// <summary>
        /// Puts a new row into the project.
        /// </summary>
        protected virtual void SetProject(T entity, int projectId)
        {
            entity.ProjectId = projectId;
        }

        private T Find(string guid)
        {
            if (KeyProperty == null)
            {
                return Handler.GetByGuid(guid);
            }

            var key = ResolveId(ParentKeys[KeyProperty], guid);
            return key == 0 ? null : Handler.GetByKey(KeyProperty, key);
        }

        private static int ResolveId(Type parent, string guid)
        {
            Guid value;
            return Guid.TryParse(guid, out value) && value != Guid.Empty ? HandlerOf(parent).GetIdByGuid(value.ToString()) : 0;
        }

        private static IEntityOperationHandler HandlerOf(Type parent)
        {
            return InversionOfControlWrapper.GetInstance().Create<IEntityOperationHandler>(typeof(IEntityOperationHandler<>).MakeGenericType(parent));
        }
    }
}
