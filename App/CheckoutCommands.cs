/*
 * Gives a command shell the point checkout operations over presenters of ten point types. Each
 * command builds a fresh Page through Open. Open looks the point up offline, decides from the
 * BACnet sender's device list whether its controller is reachable and, if it is, reads the point
 * again live and waits until the answers stop. Page puts the typed presenter behind one untyped
 * surface and gathers what its events report: the time of the last answer, the write results and a
 * count of property receipts. Commands then read the view model by reflection, send reads or
 * writes through the page and print what comes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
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
    /// The point checkout screen of accumulator, analog, binary and multistate points: open a point (read live when its
    /// controller was discovered), read properties again, write one, record a result, show the history, refresh; and the
    /// event enrollments a point names.
    /// </summary>
    public static class CheckoutCommands
    {
        /// <summary>
        /// Maps each point type word of the commands to a factory that pairs that type's view model
        /// with its core model. The keys also make up the usage text, so a new type needs only an
        /// entry here.
        /// </summary>
        private static readonly Dictionary<string, Func<IInversionOfControlWrapper, Page>> Types = new Dictionary<string, Func<IInversionOfControlWrapper, Page>>
        {
            { "acc", x => new Page<AccPointCheckoutViewModel, AccPointCheckoutCoreModel>(x) },
            { "ai", x => new Page<AiPointCheckoutViewModel, AiPointCheckoutCoreModel>(x) },
            { "ao", x => new Page<AoPointCheckoutViewModel, AoPointCheckoutCoreModel>(x) },
            { "av", x => new Page<AvPointCheckoutViewModel, AvPointCheckoutCoreModel>(x) },
            { "bi", x => new Page<BiPointCheckoutViewModel, BiPointCheckoutCoreModel>(x) },
            { "bo", x => new Page<BoPointCheckoutViewModel, BoPointCheckoutCoreModel>(x) },
            { "bv", x => new Page<BvPointCheckoutViewModel, BvPointCheckoutCoreModel>(x) },
            { "mi", x => new Page<MiPointCheckoutViewModel, MiPointCheckoutCoreModel>(x) },
            { "mo", x => new Page<MoPointCheckoutViewModel, MoPointCheckoutCoreModel>(x) },
            { "mv", x => new Page<MvPointCheckoutViewModel, MvPointCheckoutCoreModel>(x) }
        };

        /// <summary>
        /// Adds the commands to the shell.
        /// </summary>
        public static void Add(Shell shell, IInversionOfControlWrapper container, TextWriter output)
        {
            // The usage prefix shared by every command, such as "acc|ai|...|mv pointId". In every
            // command args[0] is the type and args[1] the point id, since Open reads those two
            // indices.
            var point = string.Join("|", Types.Keys) + " pointId";
            shell.Add("checkout", point + " [wiring]", "opens a point's checkout page and shows its properties", args =>
                Show(Open(container, args, Wiring(args, 2)), output));
            shell.Add("read", point + " name ...", "reads the named properties of a point again", args =>
            {
                var page = Open(container, args, false);
                // Resets the receipt count before the new request, so it counts only answers to
                // this read.
                page.Received = 0;
                // Only property names are sent, without values; every argument after the point id
                // is one name.
                page.FillSpecificPointCheckOutProperties(Update(page, args.Skip(2).Select(x => new UpdatedData { PropertyName = x })), page.Online);
                // The read is answered through events, so this waits for them to stop before only
                // the named properties are printed.
                page.WaitQuiet();
                Show(page, output, args.Skip(2).ToArray());
            });
            shell.Add("write", point + " name value", "writes a property of a point and shows the result", args =>
            {
                var page = Open(container, args, false);
                var name = Argument(args, 2, "name");
                // Editability comes from the PropertyDetails attribute on the core model type, not
                // on the view model. An unknown name or a property without the attribute yields
                // null, which is not Yes, so the write is refused.
                if (page.CoreModel.GetProperty(name)?.GetCustomAttribute<PropertyDetailsAttribute>()?.IsEditable != IsEditable.Yes)
                {
                    output.WriteLine($"{name} is not an editable property of the page.");
                    return;
                }

                page.UpdatePointCheckoutProperties(Update(page, new[] { new UpdatedData { PropertyName = name, Value = Argument(args, 3, "value") } }), page.Online);
                // Results fill from the update events during the wait; the write status of each
                // result is printed, comma separated.
                page.WaitQuiet();
                output.WriteLine($"Write {name}: {string.Join(", ", page.Results.Select(x => x.WriteStatusData))}");
                // A fresh Page reads the point again, so the value printed is the one read after
                // the write.
                Show(Open(container, args, false), output, name);
            });
            shell.Add("result", point + " passed|failed|unable [wiring] [reasonId,...] [comment]", "records a checkout result with reasons and a comment", args =>
            {
                // The optional word wiring sits at index 3, after the result, and shifts every
                // later argument by one.
                var wiring = Wiring(args, 3);
                var page = Open(container, args, wiring);
                var rest = args.Skip(wiring ? 4 : 3).ToList();
                // The first remaining word counts as reasons only when every comma-separated part
                // is an integer; the rest form the comment. For "ai 12 failed wiring 3,7 loose
                // wire" the reasons are 3 and 7 and the comment is "loose wire"; for "ai 12 passed
                // ok" there are no reasons and the comment is "ok".
                var reasons = rest.Count > 0 && rest[0].Split(',').All(x => int.TryParse(x, out _)) ? rest[0].Split(',').Select(int.Parse).ToList() : new List<int>();
                // The record copies the live figures off the view model by property name. A view
                // model that lacks one of those properties hands null to TypeCast.ToString for it.
                var record = new PointTestRecord
                {
                    CheckoutStatusValue = Status(Argument(args, 2, "result")),
                    CheckoutType = wiring ? CheckoutType.Wiring : CheckoutType.Point,
                    Comment = string.Join(" ", rest.Skip(reasons.Count > 0 ? 1 : 0)),
                    PresentValue = TypeCast.ToString(Field(page.ViewModel, "PresentValue")),
                    RecordTestValue = TypeCast.ToString(Field(page.ViewModel, "RecordedValue")),
                    SensorOffset = TypeCast.ToString(Field(page.ViewModel, "Offset")),
                    EngineeringUnit = TypeCast.ToString(Field(page.ViewModel, "EngineeringUnit")),
                    CheckoutReasons = reasons.Select(x => new PointCheckoutReasons { ReasonId = x }).ToList()
                };
                // The result is stored as a write of the PointTestHistory property.
                page.UpdatePointCheckoutProperties(Update(page, new[] { new UpdatedData { PropertyName = "PointTestHistory", Value = record } }), page.Online);
                // The status is set only when a Success write result is already in Results; &&
                // skips SetCheckoutStatus otherwise.
                var set = page.Results.Any(x => x.WriteStatusData == WriteStatus.Success) && page.SetCheckoutStatus(record.CheckoutStatusValue, wiring);
                output.WriteLine(set ? $"Recorded: {(wiring ? "wiring" : "point")} checkout {record.CheckoutStatusValue}" : "The result could not be recorded.");
            });
            shell.Add("history", point + " [wiring]", "shows a point's test history and its last checkout", args =>
            {
                var wiring = Wiring(args, 2);
                var page = Open(container, args, wiring);
                // Last checkout of the chosen kind, point or wiring; null means none was recorded.
                var info = page.RetrievePointCheckoutInfo(page.ViewModel.PointId, wiring ? CheckoutType.Wiring : CheckoutType.Point);
                output.WriteLine(info == null ? "No checkout recorded." : $"Last checkout: {info.CheckoutStatus} on {info.TestedOn}, comment: {info.Comment}");
                // The history is the one Open filled into the view model; a record whose reasons
                // are null prints an empty reason list.
                foreach (var record in page.ViewModel.PointTestHistory)
                {
                    output.WriteLine($"  {record.DateTime} {record.CheckoutStatusValue} value {record.PresentValue} {record.EngineeringUnit}; reasons: {string.Join("; ", (record.CheckoutReasons ?? new List<PointCheckoutReasons>()).Select(x => x.ReasonDescription))}; comment: {record.Comment}");
                }
            });
            shell.Add("refresh", point + " seconds", "reads a point's dynamic properties periodically for some seconds", args =>
            {
                var page = Open(container, args, false);
                var seconds = Shell.IntArgument(args, 2, "seconds");
                // Subscribed before Refresh, so each receipt during the run prints a timestamped
                // line.
                page.PropertiesReceived += (sender, e) => output.WriteLine($"{DateTime.Now:HH:mm:ss} properties received");
                page.Refresh();
                // The thread sleeps for the given seconds while the page refreshes; Clear follows,
                // then a 300 ms pause before the four dynamic properties are printed.
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
                page.Clear();
                Thread.Sleep(300);
                Show(page, output, "PresentValue", "EventState", "StatusFlags", "OutOfService");
            });
            shell.Add("enrollment", point + " elapsed|count|instance", "shows the event enrollment the point names for its elapsed time or change of state count, or one by instance", args =>
            {
                var page = Open(container, args, false);
                var kind = Argument(args, 2, "elapsed, count or an event enrollment instance");
                uint instance = 0;
                // The words elapsed and count name a view model property that holds the object id;
                // any other word must parse as an unsigned instance number.
                var named = kind == "elapsed" ? "ElapsedTimeEEObjectId" : kind == "count" ? "ChangeOfStateCountEEObjectId" : null;
                if (named == null && !uint.TryParse(kind, out instance))
                {
                    throw new ArgumentException($"'{kind}' is not elapsed, count or an instance number");
                }

                // For an instance, the id is built with the type number 9 shifted above the low 22
                // bits and the instance in those 22 bits; instance 5 gives 9 × 4194304 + 5 =
                // 37748741. A named property that the point type's view model lacks gives null
                // here.
                var objectId = named == null ? (int)(9u << 22 | instance) : Field(page.ViewModel, named) as int?;
                if (objectId == null)
                {
                    throw new ArgumentException($"a {page.ViewModel.Type} point names no event enrollments");
                }

                // A zero id means the point's property holds no enrollment; the message also
                // covers a controller that is offline.
                if (objectId == 0)
                {
                    output.WriteLine("The point names no such event enrollment (or its controller is offline).");
                    return;
                }

                ErrorDetails error;
                // The kind picks the enrollment view model type: elapsed time, change of state
                // count, or the general one for an instance number.
                var enrollment = kind == "elapsed" ? Enroll<ElapsedTimeEEViewModel>(container, page, (uint)objectId, out error)
                    : kind == "count" ? Enroll<ChangeOfStateCountEEViewModel>(container, page, (uint)objectId, out error)
                    : Enroll<EventEnrollmentViewModel>(container, page, (uint)objectId, out error);
                if (error != null)
                {
                    // The mask 0x3FFFFF keeps the low 22 bits, the instance; for 37748741 that is
                    // 5.
                    output.WriteLine($"Event enrollment {objectId & 0x3FFFFF} could not be read: error class {error.ErrorClass} code {error.ErrorCode}.");
                    return;
                }

                var transitions = Field(enrollment, "TransitionEvents") as TransitionEvents;
                output.WriteLine($"Event enrollment {objectId & 0x3FFFFF} {enrollment.Name}: {enrollment.Description}");
                output.WriteLine($"  event type {enrollment.EventType}, time delay {enrollment.TimeDelay}, high limit {enrollment.HighLimit}, low limit {enrollment.LowLimit}"
                    + (enrollment is ElapsedTimeEEViewModel ? $", deadband {((ElapsedTimeEEViewModel)enrollment).Deadband}" : string.Empty));
                output.WriteLine($"  notify type {enrollment.NotifyType}, notification class {enrollment.NotificationClass}");
                output.WriteLine($"  transitions: to off-normal {transitions.ToOffNormal}, to fault {transitions.ToFault}, to normal {transitions.ToNormal}");
            });
        }

        /// <summary>
        /// Reads one event enrollment with a presenter of type T. The receipt handler stores any
        /// ErrorDetails the event carries and releases the wait; event arguments of another type
        /// leave the error null, which callers take as success. When online it waits at most ten
        /// seconds, and a timeout also yields null; when offline it does not wait and returns the
        /// view model as the fill left it.
        /// </summary>
        private static EventEnrollmentBase Enroll<T>(IInversionOfControlWrapper container, Page page, uint objectId, out ErrorDetails error) where T : EventEnrollmentBase
        {
            var presenter = container.Create<IEventEnrollmentPresenter<T>>();
            var answered = new ManualResetEventSlim();
            ErrorDetails failed = null;
            presenter.OnPropertiesReceived += (sender, e) =>
            {
                failed = (e as Interfaces.Common.Util.EventArgs<ErrorDetails>)?.Value;
                answered.Set();
            };
            presenter.FillPointCheckoutProperties(page.ViewModel.PointId, CheckoutType.Point, page.Online, objectId);
            if (page.Online)
            {
                answered.Wait(TimeSpan.FromSeconds(10));
            }

            error = failed;
            return presenter.PointCheckoutViewModel;
        }

        /// <summary>
        /// Opens a point's page. The offline fill comes first: if the view model's point id then
        /// differs from the one asked for, there is no such point. The controller counts as online
        /// when the BACnet sender knows a device with the controller's instance number; only then
        /// is the point filled again live and the answers awaited.
        /// </summary>
        private static Page Open(IInversionOfControlWrapper container, string[] args, bool wiring)
        {
            // Lowercased, so "AI" and "ai" are both accepted.
            var type = Argument(args, 0, "point type").ToLowerInvariant();
            var pointId = Shell.IntArgument(args, 1, "pointId");
            if (!Types.ContainsKey(type))
            {
                throw new ArgumentException($"The point type is one of {string.Join(", ", Types.Keys)}.");
            }

            var page = Types[type](container);
            var checkoutType = wiring ? CheckoutType.Wiring : CheckoutType.Point;
            page.FillPointCheckoutProperties(pointId, checkoutType, false);
            if (page.ViewModel.PointId != pointId)
            {
                throw new ArgumentException($"There is no {type} point {pointId}.");
            }

            page.Online = container.Create<IAsynchronousBacnetRequestSender>().GetDevice((uint) page.ViewModel.ControllerInstanceNumber) != null;
            if (page.Online)
            {
                page.FillPointCheckoutProperties(pointId, checkoutType, true);
                page.WaitQuiet();
            }

            return page;
        }

        /// <summary>
        /// Prints the view model's public properties, either all of them or only the named ones.
        /// Indexed properties and nulls print nothing, and strings and value types go through
        /// TypeCast.ToString. String arrays are joined with "; " only when one entry is non-empty,
        /// and other collections are skipped. Any other object lists its bool properties, for
        /// example "A True, B False". Properties whose text comes out empty are left out.
        /// </summary>
        private static void Show(Page page, TextWriter output, params string[] names)
        {
            output.WriteLine($"Point {page.ViewModel.PointId} ({(page.Online ? "online" : "offline")})");
            foreach (var property in page.ViewModel.GetType().GetProperties().Where(x => names.Length == 0 || names.Contains(x.Name)))
            {
                var value = property.GetIndexParameters().Length == 0 ? property.GetValue(page.ViewModel) : null;
                var text = value is string || value is ValueType ? TypeCast.ToString(value)
                    : value is string[] ? (((string[])value).Any(x => !string.IsNullOrEmpty(x)) ? string.Join("; ", (string[])value) : null)
                    : value == null || value is System.Collections.IEnumerable ? null
                    : string.Join(", ", value.GetType().GetProperties().Where(x => x.PropertyType == typeof(bool)).Select(x => $"{x.Name} {x.GetValue(value)}"));
                if (!string.IsNullOrEmpty(text))
                {
                    output.WriteLine($"  {property.Name}: {text}");
                }
            }
        }

        /// <summary>
        /// Wraps the updates for the page's point; the sequence is enumerated once, into a list.
        /// </summary>
        private static ParameterDataForUpdate Update(Page page, IEnumerable<UpdatedData> data)
        {
            return new ParameterDataForUpdate { PointId = page.ViewModel.PointId, ListOfUpdatedData = data.ToList() };
        }

        /// <summary>
        /// Reads a public property by name through reflection; a missing property gives null rather
        /// than an exception.
        /// </summary>
        private static object Field(object viewModel, string name)
        {
            return viewModel.GetType().GetProperty(name)?.GetValue(viewModel);
        }

        /// <summary>
        /// True only when the word at that index is exactly "wiring"; a missing argument means
        /// point checkout.
        /// </summary>
        private static bool Wiring(string[] args, int index)
        {
            return args.Length > index && args[index] == "wiring";
        }

        private static string Argument(string[] args, int index, string name)
        {
            return args.Length > index ? args[index] : throw new ArgumentException($"Missing {name}.");
        }

        /// <summary>
        /// Maps passed, failed and unable to a status; any other word throws.
        /// </summary>
        private static PointCheckoutStatus Status(string result)
        {
            return result == "passed" ? PointCheckoutStatus.Passed : result == "failed" ? PointCheckoutStatus.Failed
                : result == "unable" ? PointCheckoutStatus.UnableToTest : throw new ArgumentException("The result is passed, failed or unable.");
        }

        /// <summary>
        /// An open checkout page: the presenter of the point's type, its view model, and what it received.
        /// </summary>
        private abstract class Page
        {
            public event EventHandler PropertiesReceived;

            /// <summary>
            /// Set by Open and passed as the online flag of every later presenter call on this
            /// page.
            /// </summary>
            public bool Online;

            /// <summary>
            /// The core model type, which write checks for editable properties.
            /// </summary>
            public Type CoreModel;

            /// <summary>
            /// Number of property receipts since the last reset.
            /// </summary>
            public int Received;

            /// <summary>
            /// Time of the latest property receipt or write result, polled by WaitQuiet.
            /// </summary>
            public DateTime LastAnswer = DateTime.Now;

            /// <summary>
            /// Write results in arrival order, added under a lock from the presenter's event.
            /// </summary>
            public readonly List<WriteResult> Results = new List<WriteResult>();

            public abstract PointCheckoutBase ViewModel { get; }

            public abstract void FillPointCheckoutProperties(int pointId, CheckoutType checkoutType, bool online);

            public abstract void FillSpecificPointCheckOutProperties(ParameterDataForUpdate data, bool online);

            public abstract void UpdatePointCheckoutProperties(ParameterDataForUpdate data, bool online);

            public abstract bool SetCheckoutStatus(PointCheckoutStatus status, bool isWiring);

            public abstract Core.Model.CheckoutInfo RetrievePointCheckoutInfo(int pointId, CheckoutType checkoutType);

            public abstract void Refresh();

            public abstract void Clear();

            /// <summary>
            /// Runs for every receipt from the presenter: it counts the receipt, moves the quiet
            /// deadline and passes the event on to subscribers such as refresh.
            /// </summary>
            protected void OnPropertiesReceived()
            {
                Received++;
                LastAnswer = DateTime.Now;
                PropertiesReceived?.Invoke(this, EventArgs.Empty);
            }

            /// <summary>
            /// Waits until nothing has come for half a second (at most ten seconds).
            /// </summary>
            public void WaitQuiet()
            {
                // Restarts the quiet period from now, so an answer that came before the call
                // cannot cut the wait short.
                LastAnswer = DateTime.Now;
                Shell.WaitQuiet(() => LastAnswer, 500, 10000);
            }
        }

        /// <summary>
        /// Binds one point type's presenter to Page; TCore is only recorded as CoreModel.
        /// </summary>
        private sealed class Page<T, TCore> : Page where T : PointCheckoutBase
        {
            private readonly IPointCheckoutPresenter<T> _presenter;

            public Page(IInversionOfControlWrapper container)
            {
                CoreModel = typeof(TCore);
                _presenter = container.Create<IPointCheckoutPresenter<T>>();
                // Presenter events feed the page state: receipts go through OnPropertiesReceived,
                // and write results go into Results. Both update LastAnswer, so WaitQuiet also
                // waits for write results.
                _presenter.OnPropertiesReceived += (sender, e) => OnPropertiesReceived();
                _presenter.OnUpdateResultReceived += (sender, e) =>
                {
                    lock (Results)
                    {
                        Results.Add(e.Value);
                    }

                    LastAnswer = DateTime.Now;
                };
            }

            public override void FillPointCheckoutProperties(int pointId, CheckoutType checkoutType, bool online) => _presenter.FillPointCheckoutProperties(pointId, checkoutType, online);

            public override void FillSpecificPointCheckOutProperties(ParameterDataForUpdate data, bool online) => _presenter.FillSpecificPointCheckOutProperties(data, online);

            public override void UpdatePointCheckoutProperties(ParameterDataForUpdate data, bool online) => _presenter.UpdatePointCheckoutProperties(data, online);

            public override bool SetCheckoutStatus(PointCheckoutStatus status, bool isWiring) => _presenter.SetCheckoutStatus(status, isWiring);

            public override Core.Model.CheckoutInfo RetrievePointCheckoutInfo(int pointId, CheckoutType checkoutType) => _presenter.RetrievePointCheckoutInfo(pointId, checkoutType);

            public override void Refresh() => _presenter.Refresh();

            public override void Clear() => _presenter.Clear();

            public override PointCheckoutBase ViewModel
            {
                // The presenter's own view model, so it reflects every fill made through this
                // page.
                get { return _presenter.PointCheckoutViewModel; }
            }
        }
    }
}
