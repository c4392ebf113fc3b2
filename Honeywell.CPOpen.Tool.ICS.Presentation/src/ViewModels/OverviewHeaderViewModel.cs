namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    /// <summary>
    /// Controller totals for the overview header; nothing here keeps the total equal to plant plus
    /// unitary.
    /// </summary>
    public class OverviewHeaderViewModel
    {
        /// <summary>
        /// Number of total controllers
        /// </summary>
        public int TotalControllersCount { get; set; }

        /// <summary>
        /// Number of plant controllers
        /// </summary>
        public int PlantControllersCount { get; set; }

        /// <summary>
        /// Number of unitary controllers
        /// </summary>
        public int UnitaryControllersCount { get; set; }
    }
}
