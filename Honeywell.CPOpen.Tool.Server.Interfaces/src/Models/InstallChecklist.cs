/*
 * Records, for one controller in a project, whether the controller, power line, network and point
 * wiring are installed, each with a free-text comment.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class InstallChecklist
    {
        public Guid ControllerId { get; set; }

        public Guid ProjectId { get; set; }

        public bool IsControllerInstalled { get; set; }

        public string ControllerInstallationComment { get; set; }

        public bool IsPowerLineInstalled { get; set; }

        /// <summary>
        /// Unlike its sibling strings, this one lacks the Comment suffix; it pairs with
        /// IsPowerLineInstalled.
        /// </summary>
        public string PowerLineInstallation { get; set; }

        public bool IsNetworkInstalled { get; set; }

        public string NetworkInstallationComment { get; set; }

        public bool IsPointWired { get; set; }

        public string PointWiringComment { get; set; }
    }
}
