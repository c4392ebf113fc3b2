/*
 * Copies accumulator-object property values from the core model onto the checkout view model. The
 * constructor passes the accumulator object type to the base and registers one update handler per
 * property name through AddToMap. Each handler receives the property model, the view model and a
 * mapping behaviour, and converts and writes the value only when the behaviour is Map. A few
 * handlers also handle Reset by assigning the current view-model values back to themselves. The
 * present value is also split into a whole-number string and a fraction string, and the
 * limit-enable and transition-event flags are read from positions in a decoded byte.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    public class AccPointCheckoutPresenter : PointCheckoutPresenterBase<AccPointCheckoutViewModel, AccPointCheckoutCoreModel>, IPointCheckoutPresenter<AccPointCheckoutViewModel>
	{
        #region Constructor

        /// <summary>
        /// The map is filled during construction, so every instance carries the same fifteen
        /// name-to-handler registrations.
        /// </summary>
        public AccPointCheckoutPresenter()
            : base(BacnetObjectType.Accumulatorobject)
        {
            FillViewModelMapper();
        }

        #endregion
        
        #region Private Methods

        /// <summary>
        /// method to fill map with property and method associated with that property.
        /// if more properties map to be mapped from Core Model then here is the place to do it.
        /// </summary>
        private void FillViewModelMapper()
        {
            AddToMap("TerminalAddress", UpdateTerminalAddress);
            AddToMap("EngineeringUnit", UpdateEngineeringUnit);
            AddToMap("PresentValue", UpdatePresentValue);
            AddToMap("PulseRate", UpdatePulseRate);
            AddToMap("Scale", UpdateScale);
            AddToMap("PreScale", UpdatePreScale);
            AddToMap("ValueBeforeChange", UpdateValueBeforeChange);
            AddToMap("ValueSet", UpdateValueSet);
            AddToMap("MaxPresentValue", UpdateMaxPresentValue);
            AddToMap("LimitMonitoringInterval", UpdateLimitMonitoringInterval);
            AddToMap("LimitEnable", UpdateLimitEnable);
            AddToMap("HighLimit", UpdateHighLimit);
            AddToMap("LowLimit", UpdateLowLimit);
            AddToMap("PointTestHistory", UpdatePointHistory);
            AddToMap("EventEnrollment", UpdateEventEnrollment);
        }

        /// <summary>
        /// Only Map writes anything; any other behaviour leaves PulseRate unchanged. The scalar
        /// handlers that follow use the same guard.
        /// </summary>
        private void UpdatePulseRate(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PulseRate = TypeCast.ToFloat(epm.Value);
            }
        }

        private void UpdateValueSet(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.ValueSet = TypeCast.ToFloat(epm.Value);
            }
        }

        private void UpdateValueBeforeChange(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.ValueBeforeChange = TypeCast.ToFloat(epm.Value);
            }
        }

        private void UpdateLimitMonitoringInterval(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.LimitMonitoringInterval = TypeCast.ToInt(epm.Value);
            }
        }

        private void UpdateScale(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Scale = TypeCast.ToFloat(epm.Value);
            }
        }

        private void UpdatePreScale(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // PreScale is kept as a string, while Scale and the other scalar values are
                // converted to numbers.
                vm.PreScale = TypeCast.ToString(epm.Value);
            }
        }

        private void UpdateMaxPresentValue(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // MaxPresentValue is converted to double, while the other numeric values here are
                // converted to float or int.
                vm.MaxPresentValue = TypeCast.ToDouble(epm.Value);
            }
        }

        private static void UpdateEngineeringUnit(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.EngineeringUnit = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdateTerminalAddress(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.TerminalAddress = TypeCast.ToString(epm.Value);
            }            
        }

        #region Property Update methods

        /// <summary>
        /// Map sets the numeric present value and then its split string parts. Reset assigns each
        /// split part to itself, so the values stay the same and any effect comes only from the
        /// view model's setters.
        /// </summary>
        public void UpdatePresentValue(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PresentValue = TypeCast.ToFloat(epm.Value);
                SplitAndMapPresentValue(epm.Value, vm);                
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.PresentValueMantissa = vm.PresentValueMantissa;
                vm.PresentValueCharacteristic = vm.PresentValueCharacteristic;                                
            }
        }

       /// <summary>
       /// Splits the present value's text at the dot. For example, 12.5 gives mantissa "12." and
       /// characteristic "5", and 42 with no dot gives mantissa "42." and characteristic "0".
       /// </summary>
       private void SplitAndMapPresentValue(object presentValue,AccPointCheckoutViewModel vm)
       {
           var pv = TypeCast.ToString(presentValue);
           if (pv.IndexOf('.') == -1)
           {
               // The dot is appended to the original object rather than to pv, so the mantissa
               // always ends with a dot.
               vm.PresentValueMantissa = presentValue+".";
               vm.PresentValueCharacteristic = 0.ToString();
               return;
           }
           var pvSplit = pv.Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
           // Empty entries are removed, so text such as "12." or ".5" yields one part, and text
           // with two dots yields three. In these cases the method returns and leaves the previous
           // mantissa and characteristic in place.
           if (pvSplit.Length !=2)
               return;
           vm.PresentValueMantissa = pvSplit[0] +".";
           vm.PresentValueCharacteristic = pvSplit[1];  
       }
        /// <summary>
        /// Reset assigns HighLimit to itself, which leaves the limit unchanged; UpdateLowLimit
        /// below does the same for LowLimit.
        /// </summary>
        private static void UpdateHighLimit(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.HighLimit = TypeCast.ToFloat(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.HighLimit = vm.HighLimit;                
            }
        }

        private static void UpdateLowLimit(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.LowLimit = TypeCast.ToFloat(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.LowLimit = vm.LowLimit;
            }
        }

       private static void UpdateLimitEnable(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // Only the first two characters of the value's text are passed to ToByte, so a
                // longer string is cut to its leading two characters before it is converted.
                var byteValue = TypeCast.ToString(epm.Value);
                if (byteValue.Length >2)
                {
                    byteValue = byteValue.Substring(0, 2);
                }
                var boolValues = TypeCast.ByteToBoolArray(TypeCast.ToByte(byteValue));
                // Element 6 of the decoded array drives the low-limit flag and element 7 drives
                // the high-limit flag; the other elements are ignored.
                vm.LimitEnable.LowLimitEnable = boolValues[6];
                vm.LimitEnable.HighLimitEnable = boolValues[7];
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.LimitEnable.HighLimitEnable = vm.LimitEnable.HighLimitEnable;
                vm.LimitEnable.LowLimitEnable = vm.LimitEnable.LowLimitEnable;
            }
        }

        /// <summary>
        /// Ignores the mapping behaviour. An errored property clears all three transition flags.
        /// Otherwise elements 5, 6 and 7 of the decoded byte set to-off-normal, to-fault and
        /// to-normal in that order.
        /// </summary>
        public static void UpdateTransisitonEvents(EntityPropertyModel entityPropertyModel, AccPointCheckoutViewModel aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            if (entityPropertyModel.IsError)
            {
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = false;
                aiPointCheckoutViewModel.TransitionEvents.ToFault = false;
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = false;
            }
            else
            {
                var notificationClassValues = TypeCast.ByteToBoolArray(TypeCast.ToByte(entityPropertyModel.Value));
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = notificationClassValues[5];
                aiPointCheckoutViewModel.TransitionEvents.ToFault = notificationClassValues[6];
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = notificationClassValues[7];
            }
        }

        /// <summary>
        /// Acts only on Map. An empty value or an errored property sets EventEnrollment to 0 and
        /// leaves EventEnrollmentObjectId as it was.
        /// </summary>
        private void UpdateEventEnrollment(EntityPropertyModel epm, AccPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                if (string.IsNullOrEmpty(TypeCast.ToString(epm.Value)) || epm.IsError)
                {
                    vm.EventEnrollment = 0;
                    return;
                }

                // A non-empty value marks enrollment as 1, and the first comma-separated entry
                // becomes the object id. For example, "12,34" gives 12. int.Parse throws if that
                // first entry is not an integer.
                vm.EventEnrollment = 1;
                var objectIds = TypeCast.ToString(epm.Value).Split(',');
                vm.EventEnrollmentObjectId = int.Parse(objectIds[0]);
            }
        }
        #endregion 

        #endregion
    }
}
