namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A project's checkout progress as whole percentages: of its controllers for install, of its data points for
    /// point and wiring checkout, of its sequence of operation steps for functional checkout (those not required
    /// left out).
    /// </summary>
    public class OverviewDataCoreModel
    {
        public int InstallPassedPercentage { get; set; }

        public int PointCheckoutPassedPercentage { get; set; }

        public int PointCheckoutFailedPercentage { get; set; }

        public int PointCheckoutUnabeToTestPercentage { get; set; }

        public int PointCheckoutNotTestedPercentage { get; set; }

        public int WiringCheckoutPassedPercentage { get; set; }

        public int WiringCheckoutFailedPercentage { get; set; }

        public int WiringCheckoutUnabeToTestPercentage { get; set; }

        public int WiringCheckoutNotTestedPercentage { get; set; }

        public int FuncCheckoutPassedPercentage { get; set; }

        public int FuncCheckoutFailedPercentage { get; set; }

        public int FuncCheckoutUnabeToTestPercentage { get; set; }

        public int FuncCheckoutNotTestedPercentage { get; set; }
    }
}
