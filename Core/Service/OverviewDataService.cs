/*
 * Builds a project's overview percentages from its first OverviewData row. The point, wiring and
 * functional checkout counts each become percentages of their own total, after the checkouts
 * marked not required are removed. The install percentage compares installed controllers with all
 * controllers.
 */
using System;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// Turns a project's checkout counts (004's OverviewData) into percentages.
    /// </summary>
    public class OverviewDataService : RepositoryService<OverviewData>, IOverviewDataService
    {
        public OverviewDataCoreModel GetByProjectId(int projectId)
        {
            // Only the first row of the project is used, and a project with no row gives the
            // caller null.
            var data = GetByProject(projectId).FirstOrDefault();
            if (data == null)
            {
                return null;
            }

            // For example, 50 data points with 10 point checkouts not required give a point total
            // of 40, so 30 passed becomes 75 percent.
            var points = data.DataPointsCount - data.NotRequiredPointCheckoutCount;
            var wiring = data.DataPointsCount - data.NotRequiredWiringCheckoutCount;
            var functional = data.SOOsCount - data.NotRequiredFuncCheckoutCount;
            return new OverviewDataCoreModel
            {
                InstallPassedPercentage = Percentage(data.InstalledControllersCount, data.ControllersCount),
                PointCheckoutPassedPercentage = Percentage(data.PassedPointCheckoutCount, points),
                PointCheckoutFailedPercentage = Percentage(data.FailedPointCheckoutCount, points),
                PointCheckoutUnabeToTestPercentage = Percentage(data.UnableToTestPointCheckoutCount, points),
                PointCheckoutNotTestedPercentage = Percentage(data.NotTestedPointCheckoutCount, points),
                WiringCheckoutPassedPercentage = Percentage(data.PassedWiringCheckoutCount, wiring),
                WiringCheckoutFailedPercentage = Percentage(data.FailedWiringCheckoutCount, wiring),
                WiringCheckoutUnabeToTestPercentage = Percentage(data.UnableToTestWiringCheckoutCount, wiring),
                WiringCheckoutNotTestedPercentage = Percentage(data.NotTestedWiringCheckoutCount, wiring),
                FuncCheckoutPassedPercentage = Percentage(data.PassedFuncCheckoutCount, functional),
                FuncCheckoutFailedPercentage = Percentage(data.FailedFuncCheckoutCount, functional),
                FuncCheckoutUnabeToTestPercentage = Percentage(data.UnableToTestFuncCheckoutCount, functional),
                FuncCheckoutNotTestedPercentage = Percentage(data.NotTestedFuncCheckoutCount, functional)
            };
        }

        /// <summary>
        /// The count as a whole percentage of the total; 0 when there is nothing to count.
        /// </summary>
        private static int Percentage(int count, int total)
        {
            // Halves round away from zero, so 1 of 8 (12.5) gives 13. A zero or negative total
            // gives 0 instead of a division. The result is not clamped, so 5 of 4 gives 125.
            return total <= 0 ? 0 : (int) Math.Round(count * 100.0 / total, MidpointRounding.AwayFromZero);
        }
    }
}
