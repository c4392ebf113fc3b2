/*
 * Fills a binary output checkout view model from entity property models for the BinaryOutput
 * object type. Besides the fields shared with the input presenter, it covers relinquish default,
 * priority array, safety position and minimum on and off times. The constructor hands the object
 * type to the base presenter and registers handlers by property name through AddToMap. Every
 * handler acts on Map. Five of them also reassign their current value on Reset. Alarm value,
 * relinquish default and present value are stored as the text of the int returned by ToInt rather
 * than the value's own string form.
 */
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    public class BoPointCheckoutPresenter : PointCheckoutPresenterBase<BoPointCheckoutViewModel, BoPointCheckoutCoreModel>, IPointCheckoutPresenter<BoPointCheckoutViewModel>
    {
        public BoPointCheckoutPresenter() : base(BacnetObjectType.BinaryOutput)
        {
            FillViewModelMapper();
        }

        /// <summary>
        /// Unlike the input presenter, no EE names are registered. The output-only names
        /// (RelinquishDefault, PriorityArray, SafetyPosition, MinOnTime and MinOffTime) are added
        /// instead.
        /// </summary>
        private void FillViewModelMapper()
        {
            AddToMap("Polarity", UpdatePolarity);
            AddToMap("StateText", UpdateStateText);
            AddToMap("InactiveText", UpdateInactiveText);
            AddToMap("ActiveText", UpdateActiveText);
            AddToMap("PresentValue", UpdatePresentValue);
            AddToMap("AlarmValue", UpdateAlarmValue);
            AddToMap("RelinquishDefault", UpdateRelinquishDefault);
            AddToMap("PriorityArray", UpdatePriorityArray);
            AddToMap("SafetyPosition", UpdateSafetyPosition);
            AddToMap("PointTestHistory", UpdatePointHistory);
            // Only names added here are dispatched, so the transition event handlers below are
            // never reached through this map.
            AddToMap("TerminalAddress", UpdateTerminalAddress);
            AddToMap("MinOnTime", UpdateMinOnTimeValue);
            AddToMap("MinOffTime", UpdateMinOffTimeValue);
        }

        private static void UpdateTerminalAddress(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.TerminalAddress = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdatePolarity(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // The string form of the value is turned into a polarity by
                // PointDataConverter.GetPolarity before assignment.
                vm.Polarity = PointDataConverter.GetPolarity(TypeCast.ToString(epm.Value));
            }
        }

        private static void UpdateAlarmValue(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // The value goes through ToInt and the int's text is stored, for example "1" when
                // ToInt returns 1.
                vm.AlarmValue = epm.Value.ToInt().ToString();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // On Reset the current value is passed back through the setter, so the shown
                // AlarmValue is unchanged.
                vm.AlarmValue = vm.AlarmValue;
            }
        }

        /// <summary>
        /// Same Map and Reset pattern as the alarm value. The parameter named operation plays the
        /// role of mappingBehaviour.
        /// </summary>
        private static void UpdateRelinquishDefault(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour operation)
        {
            if (operation == MappingBehaviour.Map)
            {
                vm.RelinquishDefault = epm.Value.ToInt().ToString();
            }
            else if (operation == MappingBehaviour.Reset)
            {
                vm.RelinquishDefault = vm.RelinquishDefault;
            }
        }

        private static void UpdatePriorityArray(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour operation)
        {
            if (operation == MappingBehaviour.Map)
            {
                // The whole priority array is kept as one string in the form TypeCast.ToString
                // gives. It is not split into its entries here.
                vm.PriorityArray = TypeCast.ToString(epm.Value);
            }
            else if (operation == MappingBehaviour.Reset)
            {
                vm.PriorityArray = vm.PriorityArray;
            }
        }

        /// <summary>
        /// An empty string and an error flag both give "3", so on Map the view model always gets a
        /// non-empty value. Only a non-empty value without an error is copied from the device.
        /// </summary>
        private void UpdateSafetyPosition(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                var safetyPosFromDevice = TypeCast.ToString(epm.Value);
                if (string.IsNullOrEmpty(safetyPosFromDevice))
                {
                    // The empty check comes first, so an empty value gives "3" whether or not the
                    // error flag is set.
                    vm.SafetyPosition = "3";
                }
                else if (epm.IsError)
                {
                    vm.SafetyPosition = "3";
                }
                else
                {
                    vm.SafetyPosition = safetyPosFromDevice;
                }
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // Reset reassigns the current safety position through its setter, leaving the
                // value unchanged.
                vm.SafetyPosition = vm.SafetyPosition;
            }
        }

        private static void UpdateInactiveText(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.InActiveText = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdateActiveText(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.ActiveText = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdateStateText(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.StateText = TypeCast.ToString(epm.Value);
            }
        }

        private void UpdatePresentValue(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // Present value uses the same int conversion as the alarm value, so the view model
                // gets the int's text.
                vm.PresentValue = epm.Value.ToInt().ToString();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.PresentValue = vm.PresentValue;
            }
        }

        /// <summary>
        /// MinOnTime and MinOffTime are stored as the value's string form. Nothing here converts
        /// them to numbers.
        /// </summary>
        private void UpdateMinOnTimeValue(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.MinOnTime = TypeCast.ToString(epm.Value);
            }
        }

        private void UpdateMinOffTimeValue(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.MinOffTime = TypeCast.ToString(epm.Value);
            }
        }

        private void UpdateTransitionEventsValue(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {

        }

        private void UpdateTransitionEventsTextValue(EntityPropertyModel epm, BoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {

        }
        /// <summary>
        /// Same mapping as the input presenter: an error clears ToOffNormal, ToFault and ToNormal,
        /// and otherwise array elements 5, 6 and 7 set them. The mappingBehaviour argument is not
        /// read, so the update runs for any behaviour.
        /// </summary>
        public static void UpdateTransisitonEvents(EntityPropertyModel entityPropertyModel, BoPointCheckoutViewModel aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            if (entityPropertyModel.IsError)
            {
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = false;
                aiPointCheckoutViewModel.TransitionEvents.ToFault = false;
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = false;
            }
            else
            {
                // ToByte must yield a byte for ByteToBoolArray, and the resulting array needs at
                // least eight elements for indexes 5 to 7.
                bool[] arr = entityPropertyModel.Value.ToByte().ByteToBoolArray();
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = arr[5];
                aiPointCheckoutViewModel.TransitionEvents.ToFault = arr[6];
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = arr[7];
            }
        }
    }
}
