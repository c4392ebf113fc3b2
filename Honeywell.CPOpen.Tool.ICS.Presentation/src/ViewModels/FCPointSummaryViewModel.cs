/*
 * Carries one row of point summary data as plain auto-properties with no change notification, so
 * edits made after a view reads the row are not announced. The constructor sets every string
 * property to empty and the mode to Test. The numeric ids stay zero until assigned.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region Import namespaces

    using System;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

    #endregion

    public class FCPointSummaryViewModel
    {
        #region constructor

        public FCPointSummaryViewModel()
        {
            this.DataPointName = String.Empty;            
            this.PointDescription = String.Empty;
            this.PresentValue = String.Empty;            
            // New rows start in Mode.Test until DataPointMode is set.
            this.DataPointMode = Mode.Test;
            this.EventState = String.Empty;
            this.EngineeringUnit = String.Empty;
            this.StateText = String.Empty;
            this.AllStates = String.Empty;
            // NumberOfStates is a string rather than a number, so it starts empty instead of zero,
            // and nothing here parses it.
            this.NumberOfStates = String.Empty;
            // Both flags start false.
            this.IsPinned = false;
            this.IsAdded = false;
        }

        #endregion

        #region public properties

        /// <summary>
        /// The id, instance number, plant, controller and type fields stay zero until assigned, so
        /// zero cannot be told apart from an unset value.
        /// </summary>
        public int DataPointId { get; set; }

        public int InstanceNumber { get; set; }

        public int PlantId { get; set; }

        public int ControllerId { get; set; }
        public int ControllerInstanceNumber { get; set; }
        public int DataPointType { get; set; }

        public string DataPointName { get; set; }

        public string PointDescription { get; set; }

        public string PresentValue { get; set; }

        public string EngineeringUnit { get; set; }

        public Mode DataPointMode { get; set; }

        public string EventState { get; set; }

        public string StateText { get; set; }

        public string AllStates { get; set; }

        public string NumberOfStates { get; set; }

        public bool IsPinned { get; set; }

        public bool IsAdded { get; set; }

        #endregion
    }
}
