/*
 * Maps enrollment property entries into an ElapsedTimeEEViewModel. The constructor registers
 * UpdateTransitionEventsValue for TransitionEvents and UpdateParameters for EventParameters with
 * the base class through AddToMap. UpdateParameters reads a comma-separated parameter string whose
 * last field is a numeric event type code, and copies the fields that type uses into the view
 * model. UpdateTransitionEventsValue turns a byte into three transition flags.
 */
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    class ElapsedTimeEEPresenter :
        EventEnrollmentPresenterBase<ElapsedTimeEEViewModel, Honeywell.CpOpen.Tool.ICS.Core.Model.BvPointCheckoutCoreModel>,
        IEventEnrollmentPresenter<ElapsedTimeEEViewModel>
    {
      public ElapsedTimeEEPresenter()
        {
            FillViewModelMapper();
        }

        private void FillViewModelMapper()
        {
            AddToMap("TransitionEvents", UpdateTransitionEventsValue);
            AddToMap("EventParameters", UpdateParameters);
        }
   
       /// <summary>
       /// Only MappingBehaviour.Map writes anything. Example: "10,90,20,2,5" ends in 5, so it is
       /// Out Of Range with TimeDelay 10, HighLimit 90, LowLimit 20 and Deadband 2.
       /// </summary>
       public static void UpdateParameters(EntityPropertyModel epm, ElapsedTimeEEViewModel vm, MappingBehaviour mappingBehaviour)
        {
 	        if (mappingBehaviour == MappingBehaviour.Map)
            {
                string[] res = TypeCast.ToString(epm.Value).Split(',');
            
                // A last field that is not an integer makes int.Parse throw; codes 1 and 3 set
                // only the event type.
                switch (int.Parse(res[res.Length - 1]))
                {
                    case 1: vm.EventType = "Change of state"; break;
                    case 3: vm.EventType = "Command Failure"; break;
                    // Floating Limit needs at least six fields, five values and then the code, and
                    // puts Deadband second, unlike Out Of Range.
                    case 4: vm.EventType = "Floating Limit"; vm.TimeDelay = res[0]; vm.Deadband = res[1]; vm.HighLimit = res[2]; vm.LowLimit = res[3]; vm.Reference = res[4]; break;
                    case 5: vm.EventType = "Out Of Range"; vm.TimeDelay = res[0]; vm.HighLimit = res[1]; vm.LowLimit = res[2]; vm.Deadband = res[3]; break;
                    case 11: vm.EventType = "Unsigned Range"; vm.TimeDelay = res[0]; vm.HighLimit = res[1]; vm.LowLimit = res[2]; break;
                    default: vm.EventType = "unknown-type"; break;
                }
            }
        }
        
        public static void UpdateTransitionEventsValue(EntityPropertyModel entityPropertyModel, ElapsedTimeEEViewModel vm,  MappingBehaviour mappingBehaviour)
        {
            // An error entry clears all three flags instead of reading the value.
            if (entityPropertyModel.IsError)
            {
               vm.TransitionEvents.ToOffNormal = false;
               vm.TransitionEvents.ToFault = false;
               vm.TransitionEvents.ToNormal = false;
            }
            else
            {
                // Only entries 5, 6 and 7 of the array built from the byte are used, as
                // ToOffNormal, ToFault and ToNormal.
                var transitionEvents = TypeCast.ByteToBoolArray(TypeCast.ToByte(entityPropertyModel.Value));

                vm.TransitionEvents.ToOffNormal = transitionEvents[5];
                vm.TransitionEvents.ToFault = transitionEvents[6];
                vm.TransitionEvents.ToNormal = transitionEvents[7];
            }
        }
       
          private static void UpdateReference(EntityPropertyModel epm, ElapsedTimeEEViewModel vm, MappingBehaviour mappingBehaviour)
        {
            // Map stores the value converted to an int and then to text; Reset leaves Reference as
            // it is.
            switch (mappingBehaviour)
            {
                case MappingBehaviour.Map: vm.Reference = TypeCast.ToInt(epm.Value).ToString();break;
                case MappingBehaviour.Reset: vm.Reference = vm.Reference;break;
           }
        }
   }
}
