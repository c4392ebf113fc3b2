using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Interfaces
{
    /// <summary>
    /// This class holds information about change tracking
    /// </summary>
    public class ChangeTrackerUpdateEvent
    {
        /// <summary>
        /// Gets or sets the List of Change Tracking Items.
        /// </summary>
        public IList<ChangeTracking> ChangeTrackings { get; set; }
    }
}
