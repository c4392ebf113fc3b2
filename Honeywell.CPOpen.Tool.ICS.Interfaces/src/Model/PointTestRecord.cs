/*
 * Holds one test or checkout record of a point: the values seen and recorded, the offset, comment,
 * state text, unit, chosen reasons, status and checkout type. The constructor sets every string to
 * empty so none starts as null, and UpdateRecord copies another record's data into this one.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model
{
    public class PointTestRecord
    {
        public int PointId { get; set; }
        public DbPointType DataPointType { get; set; }
        public string DateTime { get; set; }
        public string Name { get; set; }
        public string PresentValue { get; set; }
        public string RecordTestValue { get; set; }
        public string SensorOffset { get; set; }
        public string Comment { get; set; }
        public string StateText { get; set; }
        public string EngineeringUnit { get; set; }
        public List<PointCheckoutReasons> CheckoutReasons { get; set; }
        public PointCheckoutStatus CheckoutStatusValue { get; set; }
        public CheckoutType CheckoutType { get; set; }
        public int HistoryId { get; set; }

        /// <summary>
        /// CheckoutReasons is not set here, so it stays null until assigned.
        /// </summary>
        public PointTestRecord()
        {
            Name = string.Empty;
            DateTime = string.Empty;
            PresentValue = string.Empty;
            RecordTestValue = string.Empty;
            SensorOffset = string.Empty;
            EngineeringUnit = string.Empty;
            Comment = string.Empty;
            StateText = string.Empty;
            HistoryId = 0;
        }

        /// <summary>
        /// Copies every property but HistoryId, so the record keeps its own history id; a null
        /// record throws.
        /// </summary>
        public void UpdateRecord(PointTestRecord record)
        {
            Name = record.Name;
            DateTime = record.DateTime;
            PresentValue = record.PresentValue;
            RecordTestValue = record.RecordTestValue;
            SensorOffset = record.SensorOffset;
            EngineeringUnit = record.EngineeringUnit;
            Comment = record.Comment;
            StateText = record.StateText;
            PointId = record.PointId;
            DataPointType = record.DataPointType;
            // Copies the reference, so both records then share one reasons list.
            CheckoutReasons = record.CheckoutReasons;
            CheckoutStatusValue = record.CheckoutStatusValue;
            CheckoutType = record.CheckoutType;
        }
    }
}
