/*
 * Gives the model classes their Id, Guid and ProjectId. All three are virtual so subclasses can
 * override them, and several override them to throw.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    public class BaseEntity
    {
        [CustomPrimaryKey]
        [CustomAutoIncrement]
        [CustomNotNull]
        public virtual int Id { get; set; }

        [CustomNotNull]
        public virtual string Guid { get; set; }

        [CustomForeignKey(typeof(Project))]
        public virtual int ProjectId { get; set; }
    }
}
