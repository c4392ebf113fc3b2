/*
 * Maps enrollment property entries into an EventEnrollmentViewModel, registering UpdateParameters
 * for EventParameters and UpdateTransitionEventsValue for TransitionEvents with the base class
 * through AddToMap. Unlike the elapsed-time presenter, it has no Floating Limit code, and Out Of
 * Range fills only TimeDelay, HighLimit and LowLimit.
 */
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    class EventEnrollmentPresenter :
        EventEnrollmentPresenterBase<EventEnrollmentViewModel, Honeywell.CpOpen.Tool.ICS.Core.Model.BvPointCheckoutCoreModel>,
        IEventEnrollmentPresenter<EventEnrollmentViewModel>
    {
        public EventEnrollmentPresenter()
        {
            FillViewModelMapper();
        }

        private void FillViewModelMapper()
        {
            AddToMap("EventParameters", UpdateParameters);
            AddToMap("TransitionEvents", UpdateTransitionEventsValue);
        }

        /// <summary>
        /// Only MappingBehaviour.Map writes, and the last comma-separated field is the event type
        /// code. Example: "10,90,20,11" ends in 11, which gives Unsigned Range with TimeDelay 10,
        /// HighLimit 90 and LowLimit 20.
        /// </summary>
        public static void UpdateParameters(EntityPropertyModel epm, EventEnrollmentViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                string[] res = TypeCast.ToString(epm.Value).Split(',');
                switch (int.Parse(res[res.Length - 1]))
                {
                    case 1: vm.EventType = "Change of state"; break;
                    case 3: vm.EventType = "Command Failure"; break;
                    // Codes 5 and 11 need at least four fields, three values and then the code;
                    // any unlisted code sets "unknown-type".
                    case 5: vm.EventType = "Out Of Range"; vm.TimeDelay = res[0]; vm.HighLimit = res[1]; vm.LowLimit = res[2]; break;
                    case 11: vm.EventType = "Unsigned Range"; vm.TimeDelay = res[0]; vm.HighLimit = res[1]; vm.LowLimit = res[2]; break;
                    default: vm.EventType = "unknown-type"; break;
                }
            }
        }

        public static void UpdateTransitionEventsValue(EntityPropertyModel entityPropertyModel, EventEnrollmentViewModel vm, MappingBehaviour mappingBehaviour)
        {
            // An error entry clears all three flags; otherwise entries 5, 6 and 7 of the array
            // built from the byte become ToOffNormal, ToFault and ToNormal.
            if (entityPropertyModel.IsError)
            {
                vm.TransitionEvents.ToOffNormal = false;
                vm.TransitionEvents.ToFault = false;
                vm.TransitionEvents.ToNormal = false;
            }
            else
            {
                var transitionEvents = TypeCast.ByteToBoolArray(TypeCast.ToByte(entityPropertyModel.Value));

                vm.TransitionEvents.ToOffNormal = transitionEvents[5];
                vm.TransitionEvents.ToFault = transitionEvents[6];
                vm.TransitionEvents.ToNormal = transitionEvents[7];
            }
        }
    }
}
