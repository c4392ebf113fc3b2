/*
 * Holds the integer default value of a binary flag data point, stored against its DataPoint
 * through DataPointId. The Guid and Id overrides throw NotImplementedException on every get and
 * set.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    [CustomTable("BinaryFlag")]
    public class BinaryFlag : BaseEntity, IDataPoint
    {
        //IDataPoint

        [CustomIgnore]
        public override string Guid
        {
            get
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }

            set
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
        }
        [CustomIgnore]
        public override int Id
        {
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
        /// Serves as primary key and DataPoint reference at once, so this record is found by its
        /// data point's id and never by Id.
        /// </summary>
        [CustomPrimaryKey]
		[CustomForeignKey(typeof(DataPoint))]
        public int DataPointId { get; set; }

        //new Column

        public int DefaultValue { get; set; }
    }
}
