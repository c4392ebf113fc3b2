/*
 * Describes one parameter point with an int ID and a Guid, linked to a project, controller and
 * plant, with a unit and a float default, minimum and maximum.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models
{
    public class ParameterPoint
    {
        public int ID { get; set; }

        public Guid ParameterPointGuid { get; set; }
      
        public Guid ProjectId { get; set; }

        public Guid ControllerID { get; set; }

        public Guid PlantGuid { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        /// <summary>
        /// Nothing here keeps DefaultValue between MinValue and MaxValue.
        /// </summary>
        public float DefaultValue { get; set; }

        public float MinValue { get; set; }

        public float MaxValue { get; set; }
    }
}
