/*
 * Builds the checkout screen's view model for a BACnet multi-state value point. The constructor
 * gives the base presenter the MultiStateValue object type, then registers one update handler per
 * property name. Each handler takes the read property, the view model and a mapping behaviour. On
 * Map it converts the property value to text and stores it. On Reset it writes the view model
 * property back to its current value, so the displayed value does not change. A separate public
 * helper turns a byte value into three transition-event flags.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Honeywell.CpOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    public class MvPointCheckoutPresenter : PointCheckoutPresenterBase<MvPointCheckoutViewModel, MvPointCheckoutCoreModel>, IPointCheckoutPresenter<MvPointCheckoutViewModel>
    {
        /// <summary>
        /// The object type is passed to the base before the handler map is filled, so the base is
        /// set up before any handlers are added.
        /// </summary>
        public MvPointCheckoutPresenter()
            : base(BacnetObjectType.MultiStateValue)
        {
            FillViewModelMapper();
        }

        /// <summary>
        /// Each key is a property name and maps to the handler that copies that property into the
        /// view model. UpdatePointHistory is not declared in this class, so it is inherited.
        /// </summary>
        private void FillViewModelMapper()
        {
            AddToMap("StateText", UpdateStateText);
            AddToMap("AlarmValues", UpdateAlarmValues);
            AddToMap("FaultValues", UpdateFaultValues);
            AddToMap("PresentValue", UpdatePresentValue);
            AddToMap("NumberOfStates", UpdateNumberOfStates);
            AddToMap("RelinquishDefault", UpdateRelinquishDefault);
            AddToMap("PriorityArray", UpdatePriorityArray);
            AddToMap("PointTestHistory", UpdatePointHistory);
        }

        private static void UpdateNumberOfStates(EntityPropertyModel epm, MvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            // On an error result this handler returns before the switch, so neither Map nor Reset
            // changes NumberOfStates. The other handlers do not check IsError and map the value
            // anyway.
            if (epm.IsError)
            {
                return;
            }
            switch (mappingBehaviour)
            {
                case MappingBehaviour.Map:
                    vm.NumberOfStates = TypeCast.ToString(epm.Value);
                    break;
                case MappingBehaviour.Reset:
                    vm.NumberOfStates = vm.NumberOfStates;
                    break;
            }
        }

        private static void UpdateRelinquishDefault(EntityPropertyModel epm, MvPointCheckoutViewModel vm, MappingBehaviour operation)
        {
            switch (operation)
            {
                case MappingBehaviour.Map:
                    // The value goes through ToInt before ToString, so the view model holds
                    // integer text rather than the raw value's own string form.
                    vm.RelinquishDefault = TypeCast.ToInt(epm.Value).ToString();
                    break;
                case MappingBehaviour.Reset:
                    vm.RelinquishDefault = vm.RelinquishDefault;
                    break;
            }
        }

        private static void UpdatePriorityArray(EntityPropertyModel epm, MvPointCheckoutViewModel vm, MappingBehaviour operation)
        {
            switch (operation)
            {
                case MappingBehaviour.Map:
                    vm.PriorityArray = TypeCast.ToString(epm.Value);
                    break;
                case MappingBehaviour.Reset:
                    vm.PriorityArray = vm.PriorityArray;
                    break;
            }
        }

        private static void UpdateAlarmValues(EntityPropertyModel epm, MvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            switch (mappingBehaviour)
            {
                case MappingBehaviour.Map:
                    vm.AlarmValues = TypeCast.ToString(epm.Value);
                    break;
                case MappingBehaviour.Reset:
                    vm.AlarmValues = vm.AlarmValues;
                    break;
            }
        }

        private static void UpdateFaultValues(EntityPropertyModel epm, MvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            switch (mappingBehaviour)
            {
                case MappingBehaviour.Map:
                    vm.FaultValues = TypeCast.ToString(epm.Value);
                    break;
                case MappingBehaviour.Reset:
                    vm.FaultValues = vm.FaultValues;
                    break;
            }
        }

        private static void UpdateStateText(EntityPropertyModel epm, MvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            // There is no Reset case, so a Reset leaves StateText untouched. Only Map changes it.
            switch (mappingBehaviour)
            {
                case MappingBehaviour.Map:
                    vm.StateText = TypeCast.ToString(epm.Value);
                    break;
            }
        }

        private void UpdatePresentValue(EntityPropertyModel epm, MvPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            switch (mappingBehaviour)
            {
                case MappingBehaviour.Map:
                    // PresentValue is also converted to an integer first, like RelinquishDefault,
                    // so both show state numbers in the same format.
                    vm.PresentValue = TypeCast.ToInt(epm.Value).ToString();
                    break;
                case MappingBehaviour.Reset:
                    vm.PresentValue = vm.PresentValue;
                    break;
            }
        }

        /// <summary>
        /// This handler is not added in FillViewModelMapper, so callers use it directly. It sets
        /// the three flags on the TransitionEvents object of the view model it is given.
        /// </summary>
        public static void UpdateTransitionEventsValue(EntityPropertyModel entityPropertyModel, MvPointCheckoutViewModel aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            // An error result clears all three flags instead of leaving values from an earlier
            // read.
            if (entityPropertyModel.IsError)
            {
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = false;
                aiPointCheckoutViewModel.TransitionEvents.ToFault = false;
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = false;
                return;
            }
            // The array from ByteToBoolArray must have at least eight entries, because indices 5,
            // 6 and 7 become ToOffNormal, ToFault and ToNormal in that order.
            bool[] binaryBytes = TypeCast.ByteToBoolArray(TypeCast.ToByte(entityPropertyModel.Value));
            aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = binaryBytes[5];
            aiPointCheckoutViewModel.TransitionEvents.ToFault = binaryBytes[6];
            aiPointCheckoutViewModel.TransitionEvents.ToNormal = binaryBytes[7];
        }
    }
}
