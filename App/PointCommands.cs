/*
 * Runs the point summary commands for one controller. The controller id is resolved through
 * NetworkCommands.FindController, which reloads the network so the online state follows discovery.
 * Each command creates a fresh point summary presenter and loads the controller's points through a
 * PointSummaryContext. It then subscribes to the presenter's events and sends a request. A refresh
 * of values is awaited until the answers fall quiet, while a mode or relinquish request is awaited
 * on a one-shot event that either the answer or the timeout event sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Presenters.Filters;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The point summary screen of one controller: its points with live values, its filters, and the mode and
    /// relinquish of all its points.
    /// </summary>
    public class PointCommands
    {
        private const int AnswerMilliseconds = 10000;

        private const int QuietMilliseconds = 1000;

        /// <summary>
        /// Creates a new point summary presenter for each command, so handlers subscribed by one
        /// command never reach another.
        /// </summary>
        private readonly IInversionOfControlWrapper _container;

        private readonly NetworkCommands _network;

        private readonly TextWriter _output;

        private PointCommands(IInversionOfControlWrapper container, NetworkCommands network, TextWriter output)
        {
            _container = container;
            _network = network;
            _output = output;
        }

        /// <summary>
        /// Adds the commands to the shell.
        /// </summary>
        public static void Add(Shell shell, IInversionOfControlWrapper container, NetworkCommands network, TextWriter output)
        {
            var commands = new PointCommands(container, network, output);
            shell.Add("points", "controllerId [page pageSize]", "lists a controller's points (all or one page from 0), read live when it is online", commands.Points);
            shell.Add("pointfilter", "controllerId [level:id ...]", "shows the point filters (levels 0 plant, 1 point type, 2 checkout, 3 wiring) and lists the points they pass", commands.PointFilter);
            shell.Add("mode", "controllerId", "reads the mode of all points of an online controller", commands.Mode);
            shell.Add("relinquish", "controllerId", "relinquishes the manual control of all points of an online controller", commands.Relinquish);
        }

        private void Points(string[] args)
        {
            var controller = _network.FindController(args);
            var context = new PointSummaryContext { ControllerId = controller.ControllerId, IsControllerOnline = controller.IsOnline };
            var presenter = _container.Create<IPointSummaryPresenter>();
            // A second argument selects paging, with the page counted from 0; without it, all
            // points are read.
            var points = args.Length > 1
                ? presenter.GetPointsFromControllerPaged(context, (uint)Shell.IntArgument(args, 1, "page"), (uint)Shell.IntArgument(args, 2, "pageSize"))
                : presenter.GetPointsFromController(context);
            Show(controller, presenter, points.ToList());
        }

        private void PointFilter(string[] args)
        {
            var controller = _network.FindController(args);
            // Levels are 0 plant, 1 point type, 2 checkout and 3 wiring, as the command help lists
            // them.
            var filters = new PointFiltersPresenter(controller, false) { IsActivated = true };
            foreach (var level in filters.GetFilterDictionary())
            {
                // A level without options prints an empty list rather than failing.
                _output.WriteLine($"{level.Key} {filters.GetFilterHeaderName(level.Key)}: {string.Join(", ", (level.Value ?? new List<FilterData>()).Select(x => $"{x.Id} {x.Name}"))}");
            }

            foreach (var filter in args.Skip(1))
            {
                var parts = filter.Split(':');
                int level, id;
                // An argument must be exactly two integers split by a colon, and the id must be
                // among that level's options. For example, "2:5" selects option 5 of the checkout
                // level.
                var data = parts.Length == 2 && int.TryParse(parts[0], out level) && int.TryParse(parts[1], out id)
                    ? (filters.GetFiltersList(level) ?? new List<FilterData>()).FirstOrDefault(x => x.Id == id)
                    : null;
                if (data == null)
                {
                    throw new ArgumentException($"'{filter}' is not a listed level:id");
                }

                // int.Parse cannot fail here because TryParse already accepted the same text;
                // applied filters accumulate into one context.
                filters.ApplyFilter(int.Parse(parts[0]), data, true);
            }

            var presenter = _container.Create<IPointSummaryPresenter>();
            Show(controller, presenter, presenter.GetPointsFromController(filters.GetPointSummaryContext()).ToList());
        }

        private void Mode(string[] args)
        {
            var controller = _network.FindController(args);
            var presenter = _container.Create<IPointSummaryPresenter>();
            // The points are loaded before the request so that the mode results can be shown
            // against them afterwards.
            var points = presenter.GetPointsFromController(new PointSummaryContext { ControllerId = controller.ControllerId }).ToList();
            var answered = new ManualResetEventSlim();
            var result = "no answer";
            // Either handler records its text and releases the wait; if neither fires, "no answer"
            // is printed.
            presenter.ModeDataRetrieved += (sender, e) =>
            {
                result = $"points in auto mode: {string.Join(" ", e.Value)}";
                answered.Set();
            };
            presenter.RefreshModeRequestTimedOut += (sender, e) =>
            {
                result = "the controller did not answer";
                answered.Set();
            };
            // When the request is not sent, the command returns without waiting.
            if (!presenter.RequestRefreshModeForAll(controller.IsOnline, controller.ControllerId))
            {
                _output.WriteLine("Mode not requested: the controller is offline or has no commandable points.");
                return;
            }

            answered.Wait(AnswerMilliseconds);
            // Only points with a non-empty priority array are listed.
            foreach (var point in points.Where(x => x.PriorityArray.Length > 0))
            {
                _output.WriteLine($"{point.DataPointId} {point.DataPointName}: {ModeName(point.DataPointMode)} ({point.PriorityArray})");
            }

            _output.WriteLine($"Mode read; {result}.");
        }

        private void Relinquish(string[] args)
        {
            var controller = _network.FindController(args);
            var presenter = _container.Create<IPointSummaryPresenter>();
            // The returned list is not used here. The request below takes no controller id, so it
            // works on the points this call loaded into the presenter.
            presenter.GetPointsFromController(new PointSummaryContext { ControllerId = controller.ControllerId });
            var answered = new ManualResetEventSlim();
            var result = "no answer";
            presenter.RelinquishControlCompleted += (sender, e) =>
            {
                // A false result means at least one point was not relinquished.
                result = e.Value ? "relinquished" : "not every point could be relinquished";
                answered.Set();
            };
            presenter.RelinquishControlRequestTimedOut += (sender, e) =>
            {
                result = "the controller did not answer";
                answered.Set();
            };
            if (!presenter.RequestRelinquishControlForAll(controller.IsOnline))
            {
                _output.WriteLine("Relinquish not requested: the controller is offline or has no commandable points.");
                return;
            }

            answered.Wait(AnswerMilliseconds);
            _output.WriteLine($"Relinquish control: {result}.");
        }

        /// <summary>
        /// Refreshes the listed points from the controller when it is online, waits for the answers and prints the rows.
        /// </summary>
        private void Show(ControllerViewModel controller, IPointSummaryPresenter presenter, List<PointSummaryViewModel> points)
        {
            var errors = new Dictionary<int, ErrorDetails>();
            var lastAnswer = DateTime.Now;
            // Only events carrying a per-point error dictionary add errors, and a later error for
            // the same point replaces the earlier one. Every event, whatever it carries, moves the
            // quiet time on.
            presenter.RefreshPointSummaryList += (sender, e) =>
            {
                var error = e as EventArgs<Dictionary<int, ErrorDetails>>;
                foreach (var pointError in error == null ? new Dictionary<int, ErrorDetails>() : error.Value)
                {
                    errors[pointError.Key] = pointError.Value;
                }

                lastAnswer = DateTime.Now;
            };
            presenter.RefreshValues(points.Select(x => x.DataPointId).ToList(), controller.IsOnline);
            // Offline controllers and empty lists get no answers, so waiting would only use up the
            // full timeout.
            if (controller.IsOnline && points.Count > 0)
            {
                Shell.WaitQuiet(() => lastAnswer, QuietMilliseconds, AnswerMilliseconds);
            }

            _output.WriteLine($"{controller.ControllerName}: {points.Count} point(s), {(controller.IsOnline ? "online" : "offline")}");
            foreach (var point in points)
            {
                // A state text is added in brackets, so a value of 1 with state On prints "1
                // (On)"; an empty value prints "-".
                var value = point.StateText.Length > 0 ? $"{point.PresentValue} ({point.StateText})" : point.PresentValue;
                ErrorDetails error;
                _output.WriteLine($"  {point.DataPointId} {point.DataPointName} {PointTypeMapperHelper.GetPointTypeName(point.DataPointType)} {point.InstanceNumber}: "
                    + $"value {(value.Length > 0 ? value : "-")}{(string.IsNullOrEmpty(point.EngineeringUnit) ? "" : " " + point.EngineeringUnit)}, mode {ModeName(point.DataPointMode)}, event state {(point.EventState.Length > 0 ? point.EventState : "-")}, "
                    + $"checkout {CheckoutStatusHelper.GetPointStatusDescription(point.PointCheckoutStatus)}, wiring {CheckoutStatusHelper.GetPointStatusDescription(point.WiringCheckoutStatus)}"
                    + (errors.TryGetValue(point.DataPointId, out error) ? $", read error class {error.ErrorClass} code {error.ErrorCode} (property {error.BacnetPropertyId})" : string.Empty));
            }
        }

        private static string ModeName(Mode mode)
        {
            // The enum is fully qualified because inside this class the plain name Mode resolves
            // to the Mode command method.
            return mode == Interfaces.Common.Enums.Mode.Manual ? "manual" : mode == Interfaces.Common.Enums.Mode.Auto ? "auto" : "unknown";
        }
    }
}
