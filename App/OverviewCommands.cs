/*
 * Adds an "overview" command that prints the open project's controller counts and its checkout
 * percentages. The counts come back from the presenter directly. The percentages arrive through a
 * callback, which the command awaits for up to ten seconds.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The overview screen: the open project's controller counts and checkout percentages.
    /// </summary>
    public static class OverviewCommands
    {
        /// <summary>
        /// Adds the command to the shell.
        /// </summary>
        public static void Add(Shell shell, IInversionOfControlWrapper container, TextWriter output)
        {
            shell.Add("overview", "", "shows the controller counts and the checkout percentages of the open project", args =>
            {
                var projectId = container.Create<IOpenProjectManager>().GetOpenProjectId();
                var presenter = container.Create<IOverviewPresenter>();
                // The header is returned synchronously, so the counts print before the percentages
                // are requested.
                var header = presenter.GetOverviewHeaderData(projectId);
                output.WriteLine($"Controllers: {header.TotalControllersCount} (plant {header.PlantControllersCount}, unitary {header.UnitaryControllersCount})");
                List<OverviewItemViewModel> items = null;
                var ready = new ManualResetEventSlim();
                presenter.GetOverviewData(projectId, x =>
                {
                    items = x;
                    ready.Set();
                });
                // If the callback has not come within the time, items stays null, and the loop
                // then prints no checkout rows.
                ready.Wait(10000);
                foreach (var item in items ?? new List<OverviewItemViewModel>())
                {
                    // Install rows show only the passed share; every other checkout shows all four
                    // shares, with the name padded to 11 characters.
                    output.WriteLine(item.CheckoutName == CheckoutType.Install
                        ? $"{item.CheckoutName,-11} passed {item.Passed}%"
                        : $"{item.CheckoutName,-11} passed {item.Passed}%, failed {item.Failed}%, unable to test {item.UnableToTest}%, not tested {item.NotTested}%");
                }
            });
        }
    }
}
