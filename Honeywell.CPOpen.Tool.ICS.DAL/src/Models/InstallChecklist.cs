using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
    using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models;

    /// <summary>
    /// Install checklist Model
    /// </summary>
    [CustomTable("InstallChecklist")]
    public class InstallChecklist : BaseEntity
    {
        /// <summary>
        /// For InstallChecklist Model Guid column is not required, which will give provide a compile error while using API,
        /// to hide the Guid Column we will use ignore attribute
        /// </summary>
        [CustomIgnore]
        public override string Guid
        {
            // Reading Guid on an install checklist always throws, so any shared code that touches
            // BaseEntity.Guid must skip this type.
            get
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
            // Assigning Guid always throws too, so copy or mapping code that sets every BaseEntity
            // property will fail on this model.
            set
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
        }

        /// <summary>
        /// For InstallChecklist Model Id column is not required, which will give provide a compile error while using API,
        /// to hide the Id Column we will use ignore attribute
        /// </summary>
        [CustomIgnore]
        public override int Id
        {
            // Id is ignored as a column and always throws here; rows are keyed by ControllerId
            // instead, so look them up by controller.
            get
            {
                throw new NotImplementedException("Id property does not appliable for this model");
            }
            // Setting Id always throws, so generic insert paths that assign an auto-increment Id
            // after saving cannot be used with this model.
            set
            {
                throw new NotImplementedException("Id property does not appliable for this model");
            }
        }

        /// <summary>
        /// For InstallChecklist Model controller id is use as a configure PrimaryKey in Database
        /// </summary>
        [CustomPrimaryKey]
        [CustomForeignKey(typeof(Controller))]
        public int ControllerId { get; set; }

        /// <summary>
        /// To check is controller installed or not
        /// </summary>
        public bool IsControllerInstalled { get; set; }

        /// <summary>
        /// To store ControllerInstallationComment
        /// </summary>
        public string ControllerInstallationComment { get; set; }

        /// <summary>
        /// To check is power line installed or not
        /// </summary>
        public bool IsPowerLineInstalled { get; set; }

        /// <summary>
        /// To store PowerLineInstallationComment
        /// </summary>
        public string PowerLineInstallationComment { get; set; }

        /// <summary>
        /// To check is network installed or not
        /// </summary>
        public bool IsNetworkInstalled { get; set; }

        /// <summary>
        /// To store Network InstallationComment
        /// </summary>
        public string NetworkInstallationComment { get; set; }

        /// <summary>
        /// To store Is Point Wired
        /// </summary>
        public bool IsPointWired { get; set; }

        /// <summary>
        /// To store point wiring Comment
        /// </summary>
        public string PointWiringComment { get; set; }
    }
}
