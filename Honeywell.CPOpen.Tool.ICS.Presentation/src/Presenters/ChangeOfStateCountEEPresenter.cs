/*
 * Maps two properties onto a ChangeOfStateCountEEViewModel: the transition-event flags and the
 * event parameters. The constructor registers both handlers with the base presenter, keyed by
 * property name. The static handlers write straight into the view model passed in. The parameter
 * handler reads a comma-separated string whose last field picks the event type text and, for one
 * type, the time delay and limits.
 */
using System;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    class ChangeOfStateCountEEPresenter : EventEnrollmentPresenterBase<ChangeOfStateCountEEViewModel, BvPointCheckoutCoreModel>, IEventEnrollmentPresenter<ChangeOfStateCountEEViewModel>
    {
        public ChangeOfStateCountEEPresenter()
        {
            FillViewModelMapper();
        }

        #region private Methods

        private void FillViewModelMapper()
        {
            AddToMap("TransitionEvents", UpdateTransitionEventsValue);
            AddToMap("EventParameters", UpdateParameters);
            
        }

        #endregion

        #region static methods

        public static void UpdateTransitionEventsValue(EntityPropertyModel entityPropertyModel, ChangeOfStateCountEEViewModel vm,
          MappingBehaviour mappingBehaviour)
        {
            // Works as in the binary value presenter. An error clears all three flags; otherwise
            // entries 5, 6 and 7 of the byte's bool array set them, on any behaviour.
            if (entityPropertyModel.IsError)
            {
                vm.TransitionEvents.ToOffNormal = false;
                vm.TransitionEvents.ToFault = false;
                vm.TransitionEvents.ToNormal = false;
            }
            else
            {
                var eventBitArray = TypeCast.ByteToBoolArray(TypeCast.ToByte(entityPropertyModel.Value));
                vm.TransitionEvents.ToOffNormal = eventBitArray[5];
                vm.TransitionEvents.ToFault = eventBitArray[6];
                vm.TransitionEvents.ToNormal = eventBitArray[7];
            }
        }

        /// <summary>
        /// Only Map is handled. For example, "30,100,10,11" has 11 as its last field, so the type
        /// becomes "Unsigned Range", TimeDelay "30", HighLimit "100" and LowLimit "10".
        /// </summary>
        public static void UpdateParameters(EntityPropertyModel epm, ChangeOfStateCountEEViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                var result = TypeCast.ToString(epm.Value).Split(new[] { ',' });
                // The last field must be an integer or int.Parse throws. For types 1 and 3 the
                // other fields are ignored, and TimeDelay and the limits keep their earlier
                // values.
                var eventType = int.Parse(result[result.Length - 1]);
                switch (eventType)
                {
                    case 1:
                        {
                            vm.EventType = "Change of state";
                            break;
                        }
                    case 3:
                        {
                            vm.EventType = "Command Failure";
                            break;
                        }
                    // With fewer than three fields, as in "11" alone, result[1] throws
                    // IndexOutOfRangeException. With exactly three fields, the type field itself
                    // lands in LowLimit.
                    case 11:
                        {
                            vm.EventType = "Unsigned Range";
                            vm.TimeDelay = result[0];
                            vm.HighLimit = result[1];
                            vm.LowLimit = result[2];
                            break;
                        }
                    // Any other number, including 0, gives "unknown-type" and leaves the limits as
                    // they were.
                    default:
                        {
                            vm.EventType = "unknown-type";
                            break;
                        }
                }

            }
        }
        #endregion
    }
    
}
