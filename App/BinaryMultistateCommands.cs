using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The checkout page of a binary (BI, BO, BV) or multistate (MI, MO, MV) point: open it with live values, read its
    /// dynamic properties again, write a property, record the result; and the event enrollments of a point.
    /// </summary>
    public class BinaryMultistateCommands
    {
        private const int AnswerMilliseconds = 10000;

        private const int QuietMilliseconds = 500;

        private readonly IInversionOfControlWrapper _container;

        private readonly TextWriter _output;

        private readonly PointCommands _points;

        private readonly Dictionary<DbPointType, Func<int, bool, Page>> _pages;

        internal BinaryMultistateCommands(IInversionOfControlWrapper container, TextWriter output)
        {
            _container = container;
            _output = output;
            _points = new PointCommands(container, output);
            _pages = new Dictionary<DbPointType, Func<int, bool, Page>>
            {
                { DbPointType.BI, Open<BiPointCheckoutViewModel> },
                { DbPointType.BO, Open<BoPointCheckoutViewModel> },
                { DbPointType.BV, Open<BvPointCheckoutViewModel> },
                { DbPointType.MI, Open<MiPointCheckoutViewModel> },
                { DbPointType.MO, Open<MoPointCheckoutViewModel> },
                { DbPointType.MV, Open<MvPointCheckoutViewModel> }
            };
        }

        /// <summary>
        /// Adds the commands to the shell.
        /// </summary>
        public static void Add(Shell shell, IInversionOfControlWrapper container, TextWriter output)
        {
            var commands = new BinaryMultistateCommands(container, output);
            shell.Add("bmpoint", "controllerId pointId", "opens a binary or multistate point's checkout page (live values when the controller is online)", commands.Show);
            shell.Add("bmrefresh", "controllerId pointId", "reads the point's present value, event state, priority array and out of service again", commands.Refresh);
            shell.Add("bmwrite", "controllerId pointId property value", "writes a property of the point (PresentValue, Description, RelinquishDefault, ...) and reads it back", commands.Write);
            shell.Add("bmresult", "controllerId pointId passed|failed|unable|untested [wiring] [comment ...]", "records the point's checkout result with its history entry", commands.Result);
            shell.Add("enrollment", "controllerId pointId elapsed|count|eventEnrollmentInstance", "shows an event enrollment of the point: the one its elapsed time or change of state count names, or any", commands.Enrollment);
        }

        private void Show(string[] args)
        {
            Describe(Find(args).Item2);
        }

        private void Refresh(string[] args)
        {
            var page = Find(args).Item2;
            if (!page.Online)
            {
                _output.WriteLine("Not read: the controller is offline.");
                return;
            }

            page.Requested();
            page.Refresh();
            page.WaitForAnswers();
            page.Clear();
            var vm = page.ViewModel;
            _output.WriteLine($"{vm.PointName}: value {Value(page)}, event state {vm.EventState}, out of service {vm.OutOfService}"
                + (Field(vm, "PriorityArray") == null ? string.Empty : $", priority array {Field(vm, "PriorityArray")}"));
        }

        private void Write(string[] args)
        {
            var page = Find(args).Item2;
            if (args.Length < 4)
            {
                throw new ArgumentException("property and value are required");
            }

            var results = page.Write(args[2], string.Join(" ", args.Skip(3)));
            var final = WaitUntil(() => results.Any(x => x.WriteStatusData != WriteStatus.InProgress)) ? results.Last(x => x.WriteStatusData != WriteStatus.InProgress) : results.LastOrDefault();
            _output.WriteLine($"Write of {args[2]}: {(final == null ? "not sent (no such property of the page)" : final.WriteStatusData.ToString())}");
            page.WaitForAnswers();
            Describe(page);
        }

        private void Result(string[] args)
        {
            var found = Find(args);
            PointCheckoutStatus status;
            var statuses = new Dictionary<string, PointCheckoutStatus>
            {
                { "passed", PointCheckoutStatus.Passed }, { "failed", PointCheckoutStatus.Failed },
                { "unable", PointCheckoutStatus.UnableToTest }, { "untested", PointCheckoutStatus.NotTested }
            };
            if (args.Length < 3 || !statuses.TryGetValue(args[2], out status))
            {
                throw new ArgumentException("the result is one of passed, failed, unable, untested");
            }

            var wiring = args.Length > 3 && args[3] == "wiring";
            var page = found.Item2;
            var record = new PointTestRecord
            {
                PointId = found.Item1.Id, DataPointType = (DbPointType)found.Item1.PointTypeId, CheckoutStatusValue = status,
                CheckoutType = wiring ? CheckoutType.Wiring : CheckoutType.Point, Comment = string.Join(" ", args.Skip(wiring ? 4 : 3)),
                Name = Environment.UserName, DateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), PresentValue = Field(page.ViewModel, "PresentValue") as string,
                StateText = Field(page.ViewModel, "StateText") as string
            };
            var recorded = page.Write("PointTestHistory", record).Any(x => x.WriteStatusData == WriteStatus.Success) && page.SetCheckoutStatus(status, wiring);
            _output.WriteLine(recorded ? "Result recorded." : "The result could not be recorded.");
            var info = page.RetrievePointCheckoutInfo(record.CheckoutType);
            var vm = Find(args).Item2.ViewModel;
            _output.WriteLine($"checkout {vm.CheckoutStatus}, wiring {vm.WiringCheckoutStatus}; last {record.CheckoutType} checkout: "
                + (info == null ? "none" : $"{info.CheckoutStatus} by {info.TestedBy} on {info.TestedOn}, comment \"{info.Comment}\""));
            foreach (var entry in vm.PointTestHistory)
            {
                _output.WriteLine($"  history: {entry.DateTime} {entry.CheckoutType} {entry.CheckoutStatusValue} value {entry.PresentValue} \"{entry.Comment}\"");
            }
        }

        private void Enrollment(string[] args)
        {
            var found = Find(args);
            if (args.Length < 3)
            {
                throw new ArgumentException("elapsed, count or an event enrollment instance is required");
            }

            var page = found.Item2;
            page.WaitForAnswers();
            uint instance = 0;
            var named = args[2] == "elapsed" ? "ElapsedTimeEEObjectId" : args[2] == "count" ? "ChangeOfStateCountEEObjectId" : null;
            if (named == null && !uint.TryParse(args[2], out instance))
            {
                throw new ArgumentException($"'{args[2]}' is not elapsed, count or an instance number");
            }

            var objectId = named == null ? (int)(9u << 22 | instance) : Field(page.ViewModel, named) as int?;
            if (objectId == null)
            {
                throw new ArgumentException($"a {page.ViewModel.Type} point names no event enrollments");
            }

            if (objectId == 0)
            {
                _output.WriteLine("The point names no such event enrollment (or its controller is offline).");
                return;
            }

            var enrollment = args[2] == "elapsed" ? Enroll<ElapsedTimeEEViewModel>(found.Item1.Id, page.Online, (uint)objectId)
                : args[2] == "count" ? Enroll<ChangeOfStateCountEEViewModel>(found.Item1.Id, page.Online, (uint)objectId)
                : Enroll<EventEnrollmentViewModel>(found.Item1.Id, page.Online, (uint)objectId);
            var transitions = Field(enrollment, "TransitionEvents") as TransitionEvents;
            _output.WriteLine($"Event enrollment {objectId & 0x3FFFFF} {enrollment.Name}: {enrollment.Description}");
            _output.WriteLine($"  event type {enrollment.EventType}, time delay {enrollment.TimeDelay}, high limit {enrollment.HighLimit}, low limit {enrollment.LowLimit}"
                + (enrollment is ElapsedTimeEEViewModel ? $", deadband {((ElapsedTimeEEViewModel)enrollment).Deadband}" : string.Empty));
            _output.WriteLine($"  notify type {enrollment.NotifyType}, notification class {enrollment.NotificationClass}");
            _output.WriteLine($"  transitions: to off-normal {transitions.ToOffNormal}, to fault {transitions.ToFault}, to normal {transitions.ToNormal}");
        }

        private EventEnrollmentBase Enroll<T>(int pointId, bool online, uint objectId) where T : EventEnrollmentBase
        {
            var presenter = _container.Create<IEventEnrollmentPresenter<T>>();
            var answered = new ManualResetEventSlim();
            presenter.OnPropertiesReceived += (sender, e) => answered.Set();
            presenter.FillPointCheckoutProperties(pointId, CheckoutType.Point, online, objectId);
            if (online && !answered.Wait(AnswerMilliseconds))
            {
                _output.WriteLine("The controller did not answer.");
            }

            return presenter.PointCheckoutViewModel;
        }

        /// <summary>
        /// The data point of the arguments and its page, opened as the point summary opens it.
        /// </summary>
        private Tuple<DataPointCoreModel, Page> Find(string[] args)
        {
            var controller = _points.FindController(args);
            var pointId = Shell.IntArgument(args, 1, "pointId");
            var point = _container.Create<IDataPointService>().GetByIds(new[] { pointId }).FirstOrDefault(x => x.ControllerId == controller.ControllerId);
            Func<int, bool, Page> open;
            if (point == null || !_pages.TryGetValue((DbPointType)point.PointTypeId, out open))
            {
                throw new ArgumentException($"no binary or multistate point {pointId} on controller {controller.ControllerId}");
            }

            var page = open(pointId, controller.IsOnline);
            page.WaitForAnswers();
            return Tuple.Create(point, page);
        }

        private Page Open<T>(int pointId, bool online) where T : PointCheckoutBase
        {
            var presenter = _container.Create<IPointCheckoutPresenter<T>>();
            var page = new Page(online, presenter.PointCheckoutViewModel, presenter.Refresh, presenter.Clear, presenter.SetCheckoutStatus,
                type => presenter.RetrievePointCheckoutInfo(pointId, type));
            presenter.OnPropertiesReceived += (sender, e) => page.Answered();
            presenter.OnUpdateResultReceived += (sender, e) => page.Results.Add(e.Value);
            page.Update = data => presenter.UpdatePointCheckoutProperties(data, online);
            page.Requested();
            presenter.FillPointCheckoutProperties(pointId, CheckoutType.Point, online);
            return page;
        }

        private void Describe(Page page)
        {
            var vm = page.ViewModel;
            _output.WriteLine($"{vm.PointId} {vm.PointName} {vm.Type} {vm.InstanceId} ({vm.PlantName}, {vm.ControllerName}, {(page.Online ? "online" : "offline")}): {vm.Description}");
            _output.WriteLine($"  value {Value(page)}, event state {vm.EventState}, reliability {vm.Reliability}, out of service {vm.OutOfService}");
            var names = new[]
            {
                "StateText", "ActiveText", "InActiveText", "Polarity", "NumberOfStates", "AlarmValue", "AlarmValues", "FaultValues",
                "RelinquishDefault", "PriorityArray", "SafetyPosition", "MinOnTime", "MinOffTime", "TerminalAddress", "ElapsedTimeEEObjectId",
                "ChangeOfStateCountEEObjectId"
            };
            _output.WriteLine("  " + string.Join(", ", names.Where(x => vm.GetType().GetProperty(x) != null).Select(x => $"{x} {Field(vm, x)}")));
            _output.WriteLine($"  checkout {vm.CheckoutStatus}, wiring {vm.WiringCheckoutStatus}, history entries {vm.PointTestHistory.Count}");
        }

        /// <summary>
        /// The present value with the state it names: a multistate point's state text (from 1), a binary point's
        /// active or inactive text.
        /// </summary>
        private static string Value(Page page)
        {
            var value = Field(page.ViewModel, "PresentValue") as string;
            var states = (Field(page.ViewModel, "StateText") as string ?? string.Empty).Split(';');
            int index;
            var state = !int.TryParse(value, out index) ? null
                : page.ViewModel.GetType().GetProperty("ActiveText") != null ? Field(page.ViewModel, index == 1 ? "ActiveText" : "InActiveText") as string
                : index >= 1 && index <= states.Length ? states[index - 1] : null;
            return string.IsNullOrEmpty(state) ? value : $"{value} ({state})";
        }

        private static object Field(object viewModel, string name)
        {
            return viewModel.GetType().GetProperty(name)?.GetValue(viewModel);
        }

        private static bool WaitUntil(Func<bool> condition)
        {
            var start = DateTime.Now;
            while (!condition() && (DateTime.Now - start).TotalMilliseconds < AnswerMilliseconds)
            {
                Thread.Sleep(20);
            }

            return condition();
        }

        /// <summary>
        /// One point's checkout page as the screen holds it: the presenter's view model and calls.
        /// </summary>
        private sealed class Page
        {
            private DateTime _lastAnswer = DateTime.MinValue;

            private DateTime _requested = DateTime.MinValue;

            public Page(bool online, PointCheckoutBase viewModel, Action refresh, Action clear, Func<PointCheckoutStatus, bool, bool> setCheckoutStatus,
                Func<CheckoutType, CheckoutInfo> retrievePointCheckoutInfo)
            {
                Online = online;
                ViewModel = viewModel;
                Refresh = refresh;
                Clear = clear;
                SetCheckoutStatus = setCheckoutStatus;
                RetrievePointCheckoutInfo = retrievePointCheckoutInfo;
            }

            public bool Online { get; }

            public PointCheckoutBase ViewModel { get; }

            public Action Refresh { get; }

            public Action Clear { get; }

            public Func<PointCheckoutStatus, bool, bool> SetCheckoutStatus { get; }

            public Func<CheckoutType, CheckoutInfo> RetrievePointCheckoutInfo { get; }

            public Action<ParameterDataForUpdate> Update { get; set; }

            public List<WriteResult> Results { get; } = new List<WriteResult>();

            public void Answered()
            {
                _lastAnswer = DateTime.Now;
            }

            /// <summary>
            /// Marks that the controller was asked; WaitForAnswers waits for the answers that follow.
            /// </summary>
            public void Requested()
            {
                _requested = DateTime.Now;
            }

            /// <summary>
            /// Waits, when online, for the answers of the controller: until none came for a while after the first.
            /// </summary>
            public void WaitForAnswers()
            {
                var start = DateTime.Now;
                while (Online && (DateTime.Now - start).TotalMilliseconds < AnswerMilliseconds
                    && (_lastAnswer < _requested || (DateTime.Now - _lastAnswer).TotalMilliseconds < QuietMilliseconds))
                {
                    Thread.Sleep(20);
                }
            }

            public List<WriteResult> Write(string name, object value)
            {
                Results.Clear();
                Requested();
                Update(new ParameterDataForUpdate { PointId = ViewModel.PointId, ListOfUpdatedData = new List<UpdatedData> { new UpdatedData { PropertyName = name, Value = value } } });
                return Results;
            }
        }
    }
}
