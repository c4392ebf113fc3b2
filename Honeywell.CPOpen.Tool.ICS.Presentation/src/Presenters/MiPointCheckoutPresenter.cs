/*
 * Maps the properties read for a multi-state input point onto its view model, with one static
 * handler per property name. The constructor passes the object type to PointCheckoutPresenterBase
 * and then registers the handlers through AddToMap. Each handler takes the entity property, the
 * view model and a MappingBehaviour: on Map it writes the converted value, and on Reset it keeps
 * the value already shown.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Honeywell.CpOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    /// <summary>
    /// Presenter for multi-state input points: the multi-state value's properties without the command ones.
    /// </summary>
    public class MiPointCheckoutPresenter : PointCheckoutPresenterBase<MiPointCheckoutViewModel, MiPointCheckoutCoreModel>, IPointCheckoutPresenter<MiPointCheckoutViewModel>
    {
        /// <summary>
        /// Binds the presenter to multi-state input objects and registers the property handlers.
        /// </summary>
        public MiPointCheckoutPresenter()
            : base(BacnetObjectType.MultiStateInput)
        {
            // C# runs the base constructor first, so the handlers are registered only after the
            // base part of the presenter is set up.
            FillViewModelMapper();
        }

        /// <summary>
        /// Each string is the key its handler is stored under. UpdatePointHistory is not defined in
        /// this class, so it comes from the base presenter.
        /// </summary>
        private void FillViewModelMapper()
        {
            AddToMap("StateText", UpdateStateText);
            AddToMap("AlarmValues", UpdateAlarmValues);
            AddToMap("FaultValues", UpdateFaultValues);
            AddToMap("PresentValue", UpdatePresentValue);
            AddToMap("NumberOfStates", UpdateNumberOfStates);
            AddToMap("PointTestHistory", UpdatePointHistory);
        }

        private static void UpdateNumberOfStates(EntityPropertyModel epm, MiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            // A failed read (IsError) leaves NumberOfStates as it was, for Map and for Reset
            // alike.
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
                    // Reset assigns the current value back, so the shown value does not change.
                    vm.NumberOfStates = vm.NumberOfStates;
                    break;
            }
        }

        private static void UpdateAlarmValues(EntityPropertyModel epm, MiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            // Unlike NumberOfStates, this handler has no IsError check, so an errored property is
            // still mapped. A null value becomes an empty string.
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

        private static void UpdateFaultValues(EntityPropertyModel epm, MiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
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

        private static void UpdateStateText(EntityPropertyModel epm, MiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            // Only Map is handled, so Reset leaves StateText untouched.
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.StateText = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdatePresentValue(EntityPropertyModel epm, MiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            switch (mappingBehaviour)
            {
                case MappingBehaviour.Map:
                    // The value goes through an int before becoming text. Null gives "0", a
                    // numeric 3 gives "3", and text that Convert.ToInt32 cannot read as a number
                    // throws.
                    vm.PresentValue = TypeCast.ToInt(epm.Value).ToString();
                    break;
                case MappingBehaviour.Reset:
                    vm.PresentValue = vm.PresentValue;
                    break;
            }
        }
    }
}
