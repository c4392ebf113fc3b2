/*
 * Fills a binary input checkout view model from entity property models. The constructor passes the
 * BinaryInput object type to the base presenter, then registers one handler per property name
 * through AddToMap. Each handler takes the property model, the view model and a MappingBehaviour.
 * Most handlers copy the value's string form only when the behaviour is Map. The two EE handlers
 * parse the same comma-separated value and forward it to each other, so either property name fills
 * whichever EE field the value's code selects.
 */
using System;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    public class BiPointCheckoutPresenter : PointCheckoutPresenterBase<BiPointCheckoutViewModel, BiPointCheckoutCoreModel>, IPointCheckoutPresenter<BiPointCheckoutViewModel>
    {
        public BiPointCheckoutPresenter() : base(BacnetObjectType.BinaryInput)
        {
            FillViewModelMapper();
        }

        /// <summary>
        /// Registers the handlers under plain string keys, so a key must match the incoming
        /// property name exactly to be routed.
        /// </summary>
        private void FillViewModelMapper()
        {
            AddToMap("Polarity", UpdatePolarity);
            AddToMap("StateText", UpdateStateText);
            AddToMap("InactiveText", UpdateInactiveText);
            AddToMap("ActiveText", UpdateActiveText);
            AddToMap("PresentValue", UpdatePresentValue);
            AddToMap("AlarmValue", UpdateAlarmValue);            
            AddToMap("TerminalAddress", UpdateTerminalAddress);
            AddToMap("ElapsedTimeEE", UpdateElapsedTimeEE);
            AddToMap("ChangeOfStateCountEE", UpdateChangeOfStateCountEE);
            // UpdatePointHistory is not declared in this class, so it comes from the base
            // presenter.
            AddToMap("PointTestHistory", UpdatePointHistory);
        }

        private static void UpdateTerminalAddress(EntityPropertyModel epm, BiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.TerminalAddress = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdatePolarity(EntityPropertyModel epm, BiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // Polarity is not stored as raw text. The value's string form goes through
                // PointDataConverter.GetPolarity, and its result is assigned.
                vm.Polarity = PointDataConverter.GetPolarity(TypeCast.ToString(epm.Value));
            }
        }

        private static void UpdateAlarmValue(EntityPropertyModel epm, BiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.AlarmValue = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // On Reset the current value is passed back through the setter, so the shown
                // AlarmValue is unchanged.
                vm.AlarmValue = vm.AlarmValue;
            }
        }

        private static void UpdateInactiveText(EntityPropertyModel epm, BiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.InActiveText = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdateActiveText(EntityPropertyModel epm, BiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.ActiveText = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdateStateText(EntityPropertyModel epm, BiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.StateText = TypeCast.ToString(epm.Value);
            }
        }

        private void UpdatePresentValue(EntityPropertyModel epm, BiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PresentValue = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.PresentValue = vm.PresentValue;
            }
        }

        /// <summary>
        /// The mappingBehaviour argument is not read, so Map and Reset both update the flags. On an
        /// error all three flags are cleared. Otherwise elements 5, 6 and 7 of the array become
        /// ToOffNormal, ToFault and ToNormal.
        /// </summary>
        public static void UpdateTransisitonEvents(EntityPropertyModel entityPropertyModel, BiPointCheckoutViewModel aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            if (entityPropertyModel.IsError)
            {
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = false;
                aiPointCheckoutViewModel.TransitionEvents.ToFault = false;
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = false;
            }
            else
            {
                // The array must have at least eight elements for indexes 5 to 7. ByteToBoolArray
                // decides which bit of the byte lands at each index.
                bool[] arr = entityPropertyModel.Value.ToByte().ByteToBoolArray();
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = arr[5];
                aiPointCheckoutViewModel.TransitionEvents.ToFault = arr[6];
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = arr[7];
            }
        }

        /// <summary>
        /// The value is read as an object id and a code separated by a comma. Code 33 fills the
        /// elapsed-time fields. Code 15 goes to UpdateChangeOfStateCountEE, which accepts it, so
        /// the call never comes back here. Any other code leaves the view model unchanged.
        /// </summary>
        private void UpdateElapsedTimeEE(EntityPropertyModel epm, BiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {

            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // An empty value or an error clears only ElapsedTimeEE. ElapsedTimeEEObjectId
                // keeps its previous value.
                if (string.IsNullOrEmpty(TypeCast.ToString(epm.Value)) || epm.IsError)
                {
                    vm.ElapsedTimeEE = 0;
                }
                else
                {
                    // Indexing [1] needs at least one comma, and Int32.Parse needs the first field
                    // to be a whole number. Example: "12,33" sets ElapsedTimeEEObjectId to 12 and
                    // ElapsedTimeEE to 1.
                    var dataValues = TypeCast.ToString(epm.Value).Split(',');
                    if (dataValues[1] == "33")
                    {
                        vm.ElapsedTimeEEObjectId = Int32.Parse(dataValues[0]);
                        vm.ElapsedTimeEE = 1;
                    }
                    else if (dataValues[1] == "15")
                    {
                        UpdateChangeOfStateCountEE(epm, vm, mappingBehaviour);
                    }
                }

            }
        }

        /// <summary>
        /// Mirror of UpdateElapsedTimeEE for code 15. Any other code is forwarded there, where 33
        /// is filled in and the rest is ignored, so the pair recurses at most one level. Example:
        /// "7,15" sets ChangeOfStateCountEEObjectId to 7, while "7,33" ends up setting
        /// ElapsedTimeEEObjectId to 7.
        /// </summary>
        private void UpdateChangeOfStateCountEE(EntityPropertyModel epm, BiPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {

            if (mappingBehaviour == MappingBehaviour.Map)
            {
                if (string.IsNullOrEmpty(TypeCast.ToString(epm.Value)) || epm.IsError)
                {
                    // As with the elapsed-time field, only the flag is cleared and the object id
                    // is left as it was.
                    vm.ChangeOfStateCountEE = 0;
                }
                else
                {
                    var dataValues = TypeCast.ToString(epm.Value).Split(',');
                    if (dataValues[1] == "15")
                    {
                        vm.ChangeOfStateCountEEObjectId = Int32.Parse(dataValues[0]);
                        vm.ChangeOfStateCountEE = 1;
                    }
                    else
                    {
                        UpdateElapsedTimeEE(epm, vm, mappingBehaviour);
                    }
                }
            }
        }
    }
}
