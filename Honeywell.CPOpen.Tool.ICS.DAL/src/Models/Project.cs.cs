/*
 * Stores a project's name, description and sync state, using BaseEntity's Id and Guid. Other
 * entities point to a Project through ProjectId, but the project itself overrides ProjectId to
 * throw NotImplementedException on every get and set.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    [CustomTable("Project")]
    public class Project : BaseEntity
    {
        [CustomIgnore]
        public override int ProjectId
        {
            get
            {
                throw new NotImplementedException("ProjectId property does not appliable for this model");
            }
            set
            {
                throw new NotImplementedException("ProjectId property does not appliable for this model");
            }
        }
        public string ProjectName { get; set; }

        public string ProjectDescription { get; set; }

        public int IsSynced { get; set; }

        /// <summary>
        /// LastSyncedDateTime is a string rather than a date type, and IsSynced is an int.
        /// </summary>
        public string LastSyncedDateTime { get; set; }

        public Project()
            : base()
        {

        }

        /// <summary>
        /// Leaves Id at its default of 0; use the four-argument constructor to set it.
        /// </summary>
        public Project(string projectName, string projectDescription, string projectGuid)
        {
            this.ProjectName = projectName;
            this.ProjectDescription = projectDescription;
            this.Guid = projectGuid;
        }
        public Project(int projectId, string projectName, string projectDescription, string projectGuid)
        {
            this.Id = projectId;
            this.ProjectName = projectName;
            this.ProjectDescription = projectDescription;
            this.Guid = projectGuid;
        }
    }
}
