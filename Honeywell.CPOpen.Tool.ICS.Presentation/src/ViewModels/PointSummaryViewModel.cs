/*
 * Holds one point's summary row as plain auto-properties without change notification. The
 * constructor sets every string property to empty, including the two GUID strings and
 * PriorityArray, and sets DataPointMode to Test. The int ids and both PointCheckoutStatus
 * properties keep their type defaults.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region Import namespaces

    using System;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

    #endregion

    public class PointSummaryViewModel
    {
        #region constructor

        public PointSummaryViewModel()
        {
            DataPointName = String.Empty;
            DataPointGuid = String.Empty;
            PointDescription = String.Empty;
            PresentValue = String.Empty;
            PriorityArray = String.Empty;
            DataPointMode = Mode.Test;
            EventState = String.Empty;
            ControllerGuid = String.Empty;
            EngineeringUnit = String.Empty;
            StateText = String.Empty;
            AllStates = String.Empty;
        }

        #endregion

        #region public properties

        public int DataPointId { get; set; }

        /// <summary>
        /// Point and wiring checkout status share one enum type but are set separately; neither is
        /// derived from the other here.
        /// </summary>
        public PointCheckoutStatus PointCheckoutStatus { get; set; }

        public PointCheckoutStatus WiringCheckoutStatus { get; set; }

        public int ControllerId { get; set; }

        public int InstanceNumber { get; set; }

        public int DataPointType { get; set; }

        public string DataPointName { get; set; }

        /// <summary>
        /// GUIDs are held as strings, empty until assigned, and are not parsed or validated in this
        /// class.
        /// </summary>
        public string DataPointGuid { get; set; }

        public string PointDescription { get; set; }

        public string PresentValue { get; set; }

        /// <summary>
        /// PriorityArray is a single string rather than an array, so any splitting into entries
        /// happens wherever it is read.
        /// </summary>
        public string PriorityArray { get; set; }
        public Mode DataPointMode { get; set; }

        public string EventState { get; set; }

        public string ControllerGuid { get; set; }

        public string EngineeringUnit { get; set; }

        public string StateText { get; set; }

        public int ControllerInstanceNumber { get; set; }
        public string AllStates { get; set; }

        #endregion
    }
}
