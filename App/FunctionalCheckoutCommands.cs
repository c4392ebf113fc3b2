/*
 * Registers functional checkout commands that share one argument layout: controller, plant and
 * output point, then optionally "input" or "parameter" with an id, and a value or "off". Each
 * command finds the controller through NetworkCommands, builds a fresh output or input summary
 * presenter, loads the plant's data and waits for the load callback. It then acts and blocks on a
 * ManualResetEventSlim until the presenter's callback or event answers or the ten-second limit
 * passes. Listings send a value refresh and, for an online controller, wait until answers stop for
 * a second.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Honeywell.CPOpen.Tool.ICS.Core.Mapping;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The functional checkout screens of a plant: its outputs, and an output's inputs and parameters, with live
    /// values; pins, writes, and the mode and relinquish of its outputs.
    /// </summary>
    public class FunctionalCheckoutCommands
    {
        /// <summary>
        /// Upper bound, in milliseconds, for each wait on a presenter.
        /// </summary>
        private const int AnswerMilliseconds = 10000;

        /// <summary>
        /// Answers count as finished after this long without a new one.
        /// </summary>
        private const int QuietMilliseconds = 1000;

        private readonly IInversionOfControlWrapper _container;

        private readonly TextWriter _output;

        private readonly NetworkCommands _network;

        private FunctionalCheckoutCommands(IInversionOfControlWrapper container, NetworkCommands network, TextWriter output)
        {
            _container = container;
            _output = output;
            _network = network;
        }

        /// <summary>
        /// Adds the commands to the shell.
        /// </summary>
        public static void Add(Shell shell, IInversionOfControlWrapper container, NetworkCommands network, TextWriter output)
        {
            // One instance holds the container, network commands and output for all six handlers.
            var commands = new FunctionalCheckoutCommands(container, network, output);
            shell.Add("fcoutputs", "controllerId plantId", "lists a plant's outputs (pinned first), read live when the controller is online", commands.Outputs);
            shell.Add("fcinputs", "controllerId plantId outputPointId", "lists the inputs and parameters of an output (pinned first), read live when online", commands.Inputs);
            shell.Add("fcpin", "controllerId plantId outputPointId [input|parameter id] [off]", "pins (or with off unpins) an output, or an input or parameter of it", commands.Pin);
            shell.Add("fcwrite", "controllerId plantId outputPointId [input|parameter id] value", "writes an output's or input's present value, or a parameter's default value", commands.Write);
            shell.Add("fcmode", "controllerId plantId", "reads the mode of a plant's outputs on an online controller", commands.Mode);
            shell.Add("fcrelinquish", "controllerId plantId", "relinquishes the manual control of a plant's outputs on an online controller", commands.Relinquish);
        }

        private void Outputs(string[] args)
        {
            var controller = _network.FindController(args);
            var presenter = LoadOutputs(controller, args);
            ShowOutputs(controller, presenter);
        }

        private void Inputs(string[] args)
        {
            var controller = _network.FindController(args);
            ShowInputs(controller, LoadInputs(controller, args));
        }

        private void Pin(string[] args)
        {
            var controller = _network.FindController(args);
            // Any last argument other than "off" pins. "fcpin 4 2 31 off" unpins output 31, while
            // "fcpin 4 2 31 parameter 9" pins parameter 9 of that output.
            var pin = args.Last() != "off";
            var projectId = _container.Create<IOpenProjectManager>().GetOpenProjectId();
            var saved = new ManualResetEventSlim();
            var result = false;
            // The save callback stores its outcome and releases the wait; if no answer comes
            // within the limit, result stays false and the pin is reported unsaved.
            Action<bool> callback = x =>
            {
                result = x;
                saved.Set();
            };
            // A fourth argument other than "off" names an input or parameter; otherwise the output
            // itself is pinned or unpinned.
            if (args.Length > 3 && args[3] != "off")
            {
                var presenter = LoadInputs(controller, args);
                var point = FindInput(presenter, args);
                point.IsPinned = pin;
                presenter.UpdatePinStatus(projectId, point, callback);
                saved.Wait(AnswerMilliseconds);
                _output.WriteLine(result ? $"{point.DataPointName} {(pin ? "pinned" : "unpinned")}." : "The pin could not be saved.");
                // The list is loaded again after the save, so the printed pin marks come from a
                // new load.
                ShowInputs(controller, LoadInputs(controller, args));
            }
            else
            {
                var presenter = LoadOutputs(controller, args);
                var point = FindOutput(presenter, args);
                point.IsPinned = pin;
                presenter.UpdatePinStatus(projectId, point, callback);
                saved.Wait(AnswerMilliseconds);
                _output.WriteLine(result ? $"{point.DataPointName} {(pin ? "pinned" : "unpinned")}." : "The pin could not be saved.");
                ShowOutputs(controller, LoadOutputs(controller, args));
            }
        }

        private void Write(string[] args)
        {
            var controller = _network.FindController(args);
            // Where the value sits depends on the target. With more than four arguments it is at
            // index 5, after "input|parameter id"; otherwise it is at index 3. "fcwrite 4 2 31
            // 55.5" writes 55.5 to output 31, while "fcwrite 4 2 31 input 7" has no index 5 and
            // fails as missing value.
            var value = args.ElementAtOrDefault(args.Length > 4 ? 5 : 3);
            double number;
            // The number check uses the current culture, but the text is sent unchanged, not the
            // parsed double.
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                throw new ArgumentException(value == null ? "missing value" : $"'{value}' is not a number");
            }

            var answered = new ManualResetEventSlim();
            var status = WriteStatus.Failed;
            // Completion handler shared by both paths; status stays Failed until an answer
            // arrives.
            EventHandler<EventArgs<WriteResult>> completed = (sender, e) =>
            {
                status = e.Value.WriteStatusData;
                answered.Set();
            };
            bool sent;
            string name;
            // Only six or more arguments select an input or parameter.
            if (args.Length > 5)
            {
                var presenter = LoadInputs(controller, args);
                var point = FindInput(presenter, args);
                name = point.DataPointName;
                presenter.UpdatePresentValueCompleted += completed;
                sent = presenter.UpdatePresentValue(point, value, controller.IsOnline);
            }
            else
            {
                var presenter = LoadOutputs(controller, args);
                var point = FindOutput(presenter, args);
                name = point.DataPointName;
                presenter.UpdatePresentValueCompleted += completed;
                sent = presenter.UpdatePresentValue(point.DataPointId, value, controller.IsOnline);
            }

            // False means nothing was sent, and the message puts that down to the offline
            // controller.
            if (!sent)
            {
                _output.WriteLine("Not written: the controller is offline.");
                return;
            }

            // Three outcomes: success, refusal by the controller, or no answer within the limit.
            _output.WriteLine(answered.Wait(AnswerMilliseconds)
                ? (status == WriteStatus.Success ? $"{name}: {value} written." : $"{name}: the controller refused {value}.")
                : $"{name}: the controller did not answer.");
        }

        private void Mode(string[] args)
        {
            var controller = _network.FindController(args);
            var presenter = LoadOutputs(controller, args);
            var answered = new ManualResetEventSlim();
            var result = "no answer";
            // Mode data and timeout release the same wait; whichever fires last leaves its text in
            // result.
            presenter.ModeDataReceived += (sender, e) =>
            {
                result = $"points in auto mode: {string.Join(" ", e.Value)}";
                answered.Set();
            };
            presenter.RefreshModeRequestTimedOut += (sender, e) =>
            {
                result = "the controller did not answer";
                answered.Set();
            };
            // A false return ends the command, and the message gives both possible causes.
            if (!presenter.RequestRefershModeForAll(controller.IsOnline, controller.ControllerId, Shell.IntArgument(args, 1, "plantId")))
            {
                _output.WriteLine("Mode not requested: the controller is offline or the plant has no commandable outputs.");
                return;
            }

            answered.Wait(AnswerMilliseconds);
            // The modes are printed from the view models after the wait, whether or not an answer
            // came.
            foreach (var point in presenter.PointViewModels)
            {
                _output.WriteLine($"{point.DataPointId} {point.DataPointName}: {ModeName(point.DataPointMode)}");
            }

            _output.WriteLine($"Mode read; {result}.");
        }

        private void Relinquish(string[] args)
        {
            var controller = _network.FindController(args);
            var presenter = LoadOutputs(controller, args);
            var answered = new ManualResetEventSlim();
            var result = "no answer";
            presenter.RelinquishControlCompleted += (sender, e) =>
            {
                // e.Value is true when every output was relinquished.
                result = e.Value ? "relinquished" : "not every output could be relinquished";
                answered.Set();
            };
            presenter.RelinquishControlRequestTimedOut += (sender, e) =>
            {
                result = "the controller did not answer";
                answered.Set();
            };
            if (!presenter.RequestRelinquishControlForAll(controller.IsOnline))
            {
                _output.WriteLine("Relinquish not requested: the controller is offline or the plant has no commandable outputs.");
                return;
            }

            answered.Wait(AnswerMilliseconds);
            _output.WriteLine($"Relinquish control: {result}.");
        }

        private IFCOutputPointSummaryPresenter LoadOutputs(ControllerViewModel controller, string[] args)
        {
            var presenter = _container.Create<IFCOutputPointSummaryPresenter>();
            var loaded = new ManualResetEventSlim();
            // loaded.Set is the load callback. After the limit the presenter is returned whether
            // it has loaded or not, so its lists may be empty.
            presenter.LoadData(controller.ControllerId, Shell.IntArgument(args, 1, "plantId"), loaded.Set);
            loaded.Wait(AnswerMilliseconds);
            return presenter;
        }

        private IFCInputPointSummaryPresenter LoadInputs(ControllerViewModel controller, string[] args)
        {
            var presenter = _container.Create<IFCInputPointSummaryPresenter>();
            var loaded = new ManualResetEventSlim();
            // The input summary is loaded for one output, the outputPointId at index 2.
            presenter.LoadData(controller.ControllerId, Shell.IntArgument(args, 1, "plantId"), Shell.IntArgument(args, 2, "outputPointId"), loaded.Set);
            loaded.Wait(AnswerMilliseconds);
            return presenter;
        }

        private static FCPointSummaryViewModel FindOutput(IFCOutputPointSummaryPresenter presenter, string[] args)
        {
            var id = Shell.IntArgument(args, 2, "outputPointId");
            var point = presenter.PointViewModels.FirstOrDefault(x => x.DataPointId == id);
            if (point == null)
            {
                throw new ArgumentException($"{id} is not an output of the plant");
            }

            return point;
        }

        /// <summary>
        /// The input or parameter that "input id" or "parameter id" names.
        /// </summary>
        private static FCPointSummaryViewModel FindInput(IFCInputPointSummaryPresenter presenter, string[] args)
        {
            // The id is parsed before the kind word is checked, so a missing id fails first. A
            // word other than input or parameter leaves the list null and ends in the same
            // exception as an unknown id.
            var kind = args[3];
            var id = Shell.IntArgument(args, 4, kind + " id");
            var list = kind == "parameter" ? presenter.ParameterViewModels : kind == "input" ? presenter.PointViewModels : null;
            var point = list == null ? null : list.FirstOrDefault(x => x.DataPointId == id);
            if (point == null)
            {
                throw new ArgumentException($"'{kind} {id}' is not an input or parameter of the output");
            }

            return point;
        }

        private void ShowOutputs(ControllerViewModel controller, IFCOutputPointSummaryPresenter presenter)
        {
            var lastAnswer = DateTime.Now;
            // Each summary refresh event moves the quiet deadline back.
            presenter.RefreshPointSummaryList += (sender, e) => lastAnswer = DateTime.Now;
            presenter.RefreshValues(presenter.PointViewModels.Select(x => x.DataPointId).ToList(), controller.IsOnline);
            // Passing the count lets an empty list skip the wait.
            WaitForAnswers(controller, presenter.PointViewModels.Count, () => lastAnswer);
            _output.WriteLine($"{controller.ControllerName}: {presenter.PointViewModels.Count} output(s), {(controller.IsOnline ? "online" : "offline")}");
            presenter.PointViewModels.ForEach(Show);
        }

        private void ShowInputs(ControllerViewModel controller, IFCInputPointSummaryPresenter presenter)
        {
            var lastAnswer = DateTime.Now;
            presenter.RefreshPointSummaryList += (sender, e) => lastAnswer = DateTime.Now;
            var rows = presenter.PointViewModels.Concat(presenter.ParameterViewModels).ToList();
            presenter.RefreshValues(rows, controller.IsOnline);
            WaitForAnswers(controller, rows.Count, () => lastAnswer);
            _output.WriteLine($"{controller.ControllerName}: {presenter.PointViewModels.Count} input(s), {presenter.ParameterViewModels.Count} parameter(s), {(controller.IsOnline ? "online" : "offline")}");
            presenter.PointViewModels.ForEach(Show);
            presenter.ParameterViewModels.ForEach(Show);
        }

        /// <summary>
        /// Waits until the answers have stopped coming for a while.
        /// </summary>
        private static void WaitForAnswers(ControllerViewModel controller, int count, Func<DateTime> lastAnswer)
        {
            // An offline controller or an empty list has no answers to wait for.
            if (controller.IsOnline && count > 0)
            {
                Shell.WaitQuiet(lastAnswer, QuietMilliseconds, AnswerMilliseconds);
            }
        }

        private void Show(FCPointSummaryViewModel point)
        {
            // Binary instruction out points are shown as "parameter"; other types by their mapped
            // type name.
            var type = point.DataPointType == (int)DataPointType.PointTypeBinaryInstructionOut ? "parameter" : PointTypeMapperHelper.GetPointTypeName(point.DataPointType);
            // Any state text is appended in parentheses. An empty value or event state prints "-",
            // and pinned rows start with "*".
            var value = point.StateText.Length > 0 ? $"{point.PresentValue} ({point.StateText})" : point.PresentValue;
            _output.WriteLine($"  {(point.IsPinned ? "*" : " ")} {point.DataPointId} {point.DataPointName} {type} {point.InstanceNumber}: value {(value.Length > 0 ? value : "-")}"
                + $"{(string.IsNullOrEmpty(point.EngineeringUnit) ? "" : " " + point.EngineeringUnit)}, mode {ModeName(point.DataPointMode)}, event state {(point.EventState.Length > 0 ? point.EventState : "-")}");
        }

        private static string ModeName(Mode mode)
        {
            // Any mode other than Manual or Auto prints as unknown.
            return mode == Interfaces.Common.Enums.Mode.Manual ? "manual" : mode == Interfaces.Common.Enums.Mode.Auto ? "auto" : "unknown";
        }
    }
}
