/*
 * Builds the project overview dashboard from controller and checkout data. GetOverviewHeaderData
 * runs synchronously and returns controller counts. GetOverviewData builds its items inside
 * BackgroundTaskExecutor.Execute and hands them to a callback rather than returning them. The item
 * list always holds four entries, in a fixed order: Install, Point, Wiring, Functional. Each entry
 * starts at zero and is overwritten from the project's stored overview data when that data exists.
 */
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using System.Collections.Generic;


namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    public class OverviewPresenter : IOverviewPresenter
    {
        /// <summary>
        /// Supplies the total, unitary and plant controller counts for the header.
        /// </summary>
        private readonly IControllerService _controllerService;

        /// <summary>
        /// Supplies the stored pass, fail, unable-to-test and not-tested figures per checkout type.
        /// </summary>
        private readonly IOverviewDataService _overviewDataService;
        /// <summary>
        /// Total number of controllers configured.
        /// </summary>
        private int _totalCount;

        /// <summary>
        /// Both services are stored as given and used on every call. Neither is checked for null
        /// here.
        /// </summary>
        public OverviewPresenter(IControllerService controllerService, IOverviewDataService overviewDataService)
        {
            _controllerService = controllerService;
            _overviewDataService = overviewDataService;
        }
        /// <summary>
        /// Gets the overview header data.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>OverviewHeaderViewModel.</returns>
        public OverviewHeaderViewModel GetOverviewHeaderData(int projectId)
        {
            // The total is fetched first because it controls whether the two breakdown queries run
            // at all. It is also kept in _totalCount, overwriting the value from any earlier call.
            _totalCount = _controllerService.GetTotalControllersCount(projectId);
            // With a total of zero, both breakdown counts are set to 0 without querying the
            // service.
            OverviewHeaderViewModel overviewHeaderViewModel = new OverviewHeaderViewModel
            {
                TotalControllersCount = _totalCount,
                UnitaryControllersCount = _totalCount > 0 ? _controllerService.GetUnitaryControllersCount(projectId):0,
                PlantControllersCount = _totalCount > 0 ? _controllerService.GetPlantControllersCount(projectId):0
            };
            return overviewHeaderViewModel;
        }

        /// <summary>
        /// Returns before the data is ready. Callers receive the list only through onReadyCallback,
        /// which is invoked from inside the background task.
        /// </summary>
        public void GetOverviewData(int projectId, System.Action<List<OverviewItemViewModel>> onReadyCallback)
        {
            BackgroundTaskExecutor.Execute(() =>
                {
                    // The Install item sets only Passed. Its Failed, UnableToTest and NotTested
                    // are left at their defaults and never assigned below.
                    var installOverviewItem = new OverviewItemViewModel
                    {
                        CheckoutName = CheckoutType.Install,
                        Passed = 0,
                    };
                    var pointCheckoutOverviewItem = new OverviewItemViewModel
                    {
                        CheckoutName = CheckoutType.Point,
                        Passed = 0,
                        Failed = 0,
                        UnableToTest = 0,
                        NotTested = 0,
                    };
                    var wiringCheckoutOverviewItem = new OverviewItemViewModel
                    {
                        CheckoutName = CheckoutType.Wiring,
                        Passed = 0,
                        Failed = 0,
                        UnableToTest = 0,
                        NotTested = 0,
                    };
                    var funcCheckoutOverviewItem = new OverviewItemViewModel
                    {
                        CheckoutName = CheckoutType.Functional,
                        Passed = 0,
                        Failed = 0,
                        UnableToTest = 0,
                        NotTested = 0,
                    };

                    // A null result means the project has no stored overview data.
                    var overviewDataCoreModel = _overviewDataService.GetByProjectId(projectId);

                    // if no data found, model would be null, keep default zero values for overview items 
                    if (overviewDataCoreModel != null)
                    {
                        // Each figure is copied from the matching percentage property, one
                        // checkout type at a time.
                        installOverviewItem.Passed = overviewDataCoreModel.InstallPassedPercentage;

                        pointCheckoutOverviewItem.Passed = overviewDataCoreModel.PointCheckoutPassedPercentage;
                        pointCheckoutOverviewItem.Failed = overviewDataCoreModel.PointCheckoutFailedPercentage;
                        pointCheckoutOverviewItem.UnableToTest=overviewDataCoreModel.PointCheckoutUnabeToTestPercentage;
                        pointCheckoutOverviewItem.NotTested = overviewDataCoreModel.PointCheckoutNotTestedPercentage;

                        wiringCheckoutOverviewItem.Passed = overviewDataCoreModel.WiringCheckoutPassedPercentage;
                        wiringCheckoutOverviewItem.Failed = overviewDataCoreModel.WiringCheckoutFailedPercentage;
                        wiringCheckoutOverviewItem.UnableToTest = overviewDataCoreModel.WiringCheckoutUnabeToTestPercentage;
                        wiringCheckoutOverviewItem.NotTested = overviewDataCoreModel.WiringCheckoutNotTestedPercentage;

                        funcCheckoutOverviewItem.Passed = overviewDataCoreModel.FuncCheckoutPassedPercentage;
                        funcCheckoutOverviewItem.Failed = overviewDataCoreModel.FuncCheckoutFailedPercentage;
                        funcCheckoutOverviewItem.UnableToTest = overviewDataCoreModel.FuncCheckoutUnabeToTestPercentage;
                        funcCheckoutOverviewItem.NotTested = overviewDataCoreModel.FuncCheckoutNotTestedPercentage;
                    }

                    // The list order fixes the order the callback receives: Install, Point,
                    // Wiring, Functional.
                    List<OverviewItemViewModel> overviewItems = new List<OverviewItemViewModel>
                    {
                        installOverviewItem,
                        pointCheckoutOverviewItem,
                        wiringCheckoutOverviewItem,
                        funcCheckoutOverviewItem,
                    };

                    // The callback is invoked on every run, including when no stored data was
                    // found, in which case all figures are zero.
                    onReadyCallback.Invoke(overviewItems);
                });
            
        }
        
    }
}
