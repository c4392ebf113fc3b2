using System;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    /// <summary>
    /// User entity model
    /// </summary>
    public class User : BaseEntity
    {
        /// <summary>
        /// For User Model Guid column is not required, which will give provide a compile error while using API,
        /// to hide the Guid Column we will use ignore attribute
        /// </summary>
        [CustomIgnore]
        public override string Guid // Getting guid from base entity, we are not using it in this model so created a became CustomIgnore entity
        {
            // Guid always throws on read here, so users cannot go through code that reads
            // BaseEntity.Guid.
            get
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
            // Guid always throws on write as well.
            set
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
        }

        /// <summary>
        /// For User Model ProjectId column is not required, which will give provide a compile error while using API,
        /// to hide the ProjectId Column we will use ignore attribute
        /// </summary>
        [CustomIgnore]
        public override int ProjectId // Getting ProjectId from base entity, we are not using it in this model so created a became CustomIgnore entity
        {
            // Users belong to no project, so ProjectId throws; ChangeTracker reads
            // entity.ProjectId and would throw for a User.
            get
            {
                throw new NotImplementedException("ProjectId property does not appliable for this model");
            }
            // Assigning ProjectId always throws, so per-project filters or setters must exclude
            // this type.
            set
            {
                throw new NotImplementedException("ProjectId property does not appliable for this model");
            }
        }

        /// <summary>
        /// First Name
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Last Name
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }
    }
}
