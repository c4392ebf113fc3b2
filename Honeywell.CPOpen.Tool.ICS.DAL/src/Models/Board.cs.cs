/*
 * Records a board by type and number and links it to a Controller and a Channel. It does not
 * derive from BaseEntity, so it has no ProjectId, and its Id and Guid do not throw.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    public class Board
    {
        [CustomPrimaryKey]
        [CustomAutoIncrement]
        [CustomNotNull]
        public int Id { get; set; }

        public string Guid { get; set; }

        public int BoardType { get; set; }

        public int BoardNumber { get; set; }

        [CustomForeignKey(typeof(Controller))]
        public int ControllerId { get; set; }

        [CustomForeignKey(typeof(Channel))]
        public int ChannelId { get; set; }
    }
}
