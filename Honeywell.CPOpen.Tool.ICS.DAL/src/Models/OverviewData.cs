using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using System;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    /// <summary>
    /// Overview Data Model
    /// </summary>
    public class OverviewData : BaseEntity
    {
        /// <summary>
        /// For Overview Data Model Guid column is not required, which will give provide a compile error while using API,
        /// to hide the Guid Column we will use ignore attribute
        /// </summary>
        [CustomIgnore]
        public override string Guid
        {
            // Reading Guid always throws, so the overview counts must not go through code that
            // reads BaseEntity.Guid, such as the change tracker's entity comparison if it reads
            // that property.
            get
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
            // Setting Guid always throws; Id and ProjectId stay usable, and the counts are stored
            // only as plain integers.
            set
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
        }

        /// <summary>
        /// Data Points Count
        /// </summary>
        public int DataPointsCount { get; set; }

        /// <summary>
        /// SOOs Count
        /// </summary>
        public int SOOsCount { get; set; }

        /// <summary>
        /// Controllers count
        /// </summary>
        public int ControllersCount { get; set; }

        /// <summary>
        /// Not Required Checkout Point Count
        /// </summary>
        public int NotRequiredPointCheckoutCount { get; set; }

        /// <summary>
        /// Not Required Checkout Wiring Count
        /// </summary>
        public int NotRequiredWiringCheckoutCount { get; set; }

        /// <summary>
        /// Not Required Checkout Func Count
        /// </summary>
        public int NotRequiredFuncCheckoutCount { get; set; }

        /// <summary>
        /// Passed Checkout Point Count
        /// </summary>
        public int PassedPointCheckoutCount { get; set; }

        /// <summary>
        /// Passed Checkout Wiring Count
        /// </summary>
        public int PassedWiringCheckoutCount { get; set; }

        /// <summary>
        /// Passed Checkout Func Count
        /// </summary>
        public int PassedFuncCheckoutCount { get; set; }

        /// <summary>
        /// Unable To Test Checkout Point Count
        /// </summary>
        public int UnableToTestPointCheckoutCount { get; set; }

        /// <summary>
        /// Unable To Test Checkout Wiring Count
        /// </summary>
        public int UnableToTestWiringCheckoutCount { get; set; }

        /// <summary>
        /// Unable To Test Checkout Func Count
        /// </summary>
        public int UnableToTestFuncCheckoutCount { get; set; }

        /// <summary>
        /// Failed Checkout Point Count
        /// </summary>
        public int FailedPointCheckoutCount { get; set; }

        /// <summary>
        /// Failed Checkout Wiring Count
        /// </summary>
        public int FailedWiringCheckoutCount { get; set; }

        /// <summary>
        /// Failed Checkout Func Count
        /// </summary>
        public int FailedFuncCheckoutCount { get; set; }

        /// <summary>
        /// Not Tested Checkout Point Count
        /// </summary>
        public int NotTestedPointCheckoutCount { get; set; }

        /// <summary>
        /// Not Tested Checkout Wiring Count
        /// </summary>
        public int NotTestedWiringCheckoutCount { get; set; }

        /// <summary>
        /// Not Tested Checkout Func Count
        /// </summary>
        public int NotTestedFuncCheckoutCount { get; set; }

        /// <summary>
        /// Installed Controllers Count
        /// </summary>
        public int InstalledControllersCount { get; set; }
    }
}
