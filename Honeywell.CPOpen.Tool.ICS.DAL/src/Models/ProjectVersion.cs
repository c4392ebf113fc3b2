using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    /// <summary>
    /// Project Version, Model
    /// </summary>
    [CustomTable("ProjectVersion")]
    public class ProjectVersion : BaseEntity
    {
        /// <summary>
        /// For ProjectVersion Model Id column is not required, which will give provide a compile error while using API,
        /// to hide the Id Column we will use ignore attribute
        /// </summary>
        [CustomIgnore]
        public override int Id
        {
            // Id always throws; the row is keyed by ProjectId, so there is at most one version
            // record per project.
            get
            {
                throw new NotImplementedException("Id property does not appliable for this model");
            }
            set
            {
                throw new NotImplementedException("Id property does not appliable for this model");
            }
        }

        /// <summary>
        /// For ProjectVersion Model Guid column is not required, which will give provide a compile error while using API,
        /// to hide the Guid Column we will use ignore attribute
        /// </summary>
        [CustomIgnore]
        public override string Guid
        {
            // Guid always throws on read, so code that walks BaseEntity members generically will
            // fail on this model.
            get
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
            // Guid always throws on write as well, so no mapping should assign it.
            set
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
        }

        /// <summary>
        ///For ProjectVersion Model Controller property is use as a ProjectId PrimaryKey in Database
        /// </summary>
        [CustomPrimaryKey]
        [CustomForeignKey(typeof(Project))]
        public override int ProjectId { get; set; }

        /// <summary>
        /// Current Version Id
        /// </summary>
        public string CurrentVersionId { get; set; }

        /// <summary>
        /// CloudVersionId
        /// </summary>
        public int CloudVersionId { get; set; }
    }
}
