/*
 * Maps the properties of a BACnet binary value object onto a BvPointCheckoutViewModel for point
 * checkout. The constructor passes the object type to the base presenter and then pairs each
 * property name with a handler. Each handler defined here takes the property model, the view model
 * and a MappingBehaviour, and writes one or a few view model fields. Several handlers act only on
 * Map. Others also handle Reset by assigning a field to itself, so it keeps what it showed. The
 * transition-event handler ignores the behaviour and clears its flags when the property is in
 * error.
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
    public class BvPointCheckoutPresenter : PointCheckoutPresenterBase<BvPointCheckoutViewModel, BvPointCheckoutCoreModel>, IPointCheckoutPresenter<BvPointCheckoutViewModel>
    {
        public BvPointCheckoutPresenter()
            : base(BacnetObjectType.BinaryValue)
        {
            // Registration runs in the constructor, so each instance has its handlers in place as
            // soon as it exists.
            FillViewModelMapper();
        }
        #region Private methods

        /// <summary>
        /// Each key is a property name paired with the handler that writes it into the view model;
        /// a property name with no entry here gets no handler from this class.
        /// </summary>
        private void FillViewModelMapper()
        {
            #region BV Properties
            AddToMap("StateText", UpdateStateText);
            AddToMap("InactiveText", UpdateInactiveText);
            AddToMap("ActiveText", UpdateActiveText);
            AddToMap("PresentValue", UpdatePresentValue);
            AddToMap("AlarmValue", UpdateAlarmValue);
            AddToMap("RelinquishDefault", UpdateRelinquishDefault);
            AddToMap("PriorityArray", UpdatePriorityArray);
            AddToMap("MappedToModbus", UpdateMappedToModbus);
            AddToMap("PointTestHistory", UpdatePointHistory);
            AddToMap("ElapsedTimeEE", UpdateElapsedTimeEE);
            AddToMap("ChangeOfStateCountEE", UpdateChangeOfStateCountEE);
            AddToMap("MinOnTime", UpdateMinOnTimeValue);
            AddToMap("MinOffTime", UpdateMinOffTimeValue);

            #endregion

            #region TransitionProperties
            AddToMap("TransitionEvents", UpdateTransitionEventsValue);
            #endregion
        }

        /// <summary>
        /// Converts the value with TypeCast.ToInt and stores the decimal text, so an int 1 becomes
        /// "1". On Reset the field is assigned to itself and keeps its text.
        /// </summary>
        private static void UpdateAlarmValue(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.AlarmValue = TypeCast.ToInt(epm.Value).ToString();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.AlarmValue = vm.AlarmValue;
            }
        }

        /// <summary>
        /// Uses the same int-to-text mapping as the alarm value. A behaviour other than Map or
        /// Reset leaves the field untouched.
        /// </summary>
        private static void UpdateRelinquishDefault(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour operation)
        {
            if (operation == MappingBehaviour.Map)
            {
                vm.RelinquishDefault = TypeCast.ToInt(epm.Value).ToString();
            }

            // on reset, retain the old value
            else if (operation == MappingBehaviour.Reset)
            {
                vm.RelinquishDefault = vm.RelinquishDefault;
            }
        }

        /// <summary>
        /// Stores the priority array as the text TypeCast.ToString gives for the raw value, with no
        /// numeric conversion first.
        /// </summary>
        private static void UpdatePriorityArray(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour operation)
        {
            if (operation == MappingBehaviour.Map)
            {
                vm.PriorityArray = TypeCast.ToString(epm.Value);
            }

            // on reset, retain the old value
            else if (operation == MappingBehaviour.Reset)
            {
                vm.PriorityArray = vm.PriorityArray;
            }
        }

        private static void UpdateMappedToModbus(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour operation)
        {
            // This check runs before the behaviour is looked at, so a null value, a boxed int 0 or
            // an empty string sets "false" on Reset as well as on Map. Equals(0) matches only an
            // int zero; a zero of another numeric type goes on to the branches below.
            if ((epm.Value == null) || (epm.Value.Equals(0)) || (epm.Value.Equals("")))
            {
                vm.MappedToModbus = "false";
                return;
            }

            if (operation == MappingBehaviour.Map)
            {
                // bool.ToString yields "True" or "False" with a capital letter, unlike the
                // lowercase text written above.
                vm.MappedToModbus = TypeCast.ToBool(epm.Value).ToString();
            }

            // on reset, retain the old value
            else if (operation == MappingBehaviour.Reset)
            {
                vm.MappedToModbus = vm.MappedToModbus;
            }
        }
        /// <summary>
        /// This and the next two text handlers act only on Map and leave the view model as it was
        /// on Reset. The "InactiveText" key writes the InActiveText field, whose name differs in
        /// case.
        /// </summary>
        private static void UpdateInactiveText(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.InActiveText = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdateActiveText(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.ActiveText = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdateStateText(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.StateText = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Follows the same int-to-text path as the alarm value and keeps the field on Reset.
        /// </summary>
        private void UpdatePresentValue(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PresentValue = TypeCast.ToInt(epm.Value).ToString();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.PresentValue = vm.PresentValue;
            }
        }
        /// <summary>
        /// Minimum on and off times are stored as the text of the raw value, only on Map.
        /// </summary>
        private void UpdateMinOnTimeValue(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.MinOnTime =  TypeCast.ToString(epm.Value);

            }
        }
        private void UpdateMinOffTimeValue(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.MinOffTime = TypeCast.ToString(epm.Value);
            }
        }

        public static void UpdateTransitionEventsValue(EntityPropertyModel entityPropertyModel,BvPointCheckoutViewModel aiPointCheckoutViewModel,MappingBehaviour mappingBehaviour)
        {
            // An error on the property clears all three flags without reading its value, whatever
            // the behaviour.
            if (entityPropertyModel.IsError)
            {
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = false;
                aiPointCheckoutViewModel.TransitionEvents.ToFault = false;
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = false;
            }
            else
            {
                // The value is narrowed to one byte and spread into a bool array. Only entries 5,
                // 6 and 7 are read, for to-off-normal, to-fault and to-normal.
                var eventBitArray = TypeCast.ByteToBoolArray(TypeCast.ToByte(entityPropertyModel.Value));
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = eventBitArray[5];
                aiPointCheckoutViewModel.TransitionEvents.ToFault = eventBitArray[6];
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = eventBitArray[7];
            }
        }
        /// <summary>
        /// Sets ElapsedTimeEE to 0 when the value is empty or the property is in error. Otherwise
        /// it sets 1 along with an object id taken from the value.
        /// </summary>
        private void UpdateElapsedTimeEE(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // The value is converted to text before IsError is checked, so the conversion runs
                // even for a property in error.
                if (string.IsNullOrEmpty(TypeCast.ToString(epm.Value)) || epm.IsError)
                {
                    vm.ElapsedTimeEE = 0;
                }
                else
                {
                    vm.ElapsedTimeEE = 1;
                    // Only the first comma-separated field is kept, so "12,5" gives object id 12.
                    // int.Parse throws if that field is not a whole number, and the 1 set just
                    // before stays in place.
                    var result = TypeCast.ToString(epm.Value).Split(new[] {','});
                    vm.ElapsedTimeEEObjectId = int.Parse(result[0]);
                }

            }
        }

        /// <summary>
        /// Follows the same pattern as ElapsedTimeEE, writing ChangeOfStateCountEE and its object
        /// id. A value of "7" with no comma gives id 7.
        /// </summary>
        private void UpdateChangeOfStateCountEE(EntityPropertyModel epm, BvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                if (string.IsNullOrEmpty(TypeCast.ToString(epm.Value)) || epm.IsError)
                {
                    vm.ChangeOfStateCountEE = 0;
                }
                else
                {
                    vm.ChangeOfStateCountEE = 1;
                    var result = TypeCast.ToString(epm.Value).Split(new[] { ',' });
                    vm.ChangeOfStateCountEEObjectId = int.Parse(result[0]);
                }

            }
        }

        #endregion
    }
}
