using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using System;

namespace Eldeza.ModelsRepository.PropertyPage
{
    internal static class PropertyDescriptionDataExtension
    {
        /// <summary>
        /// Not editable metadata gives Undefined regardless of IsUnlocked. A null IsUnlocked maps
        /// to Switcher.
        /// </summary>
        internal static LockState GetLockState(this IPropertyDescriptionData propertyDescriptionData)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionData);
            if (!propertyDescriptionData.IsPropertyMetaDataEditable)
            {
                return LockState.Undefined;
            }
            else
            {
                return propertyDescriptionData.IsUnlocked switch
                {
                    true => LockState.Unlocked,
                    false => LockState.Locked,
                    null => LockState.Switcher
                };
            }
        }

        /// <summary>
        /// Blocked maps to Inherited, the same as Inherit. OverrideInherit depends on
        /// IsConstantEditable. A null state gives NotApplicable, and any value not listed throws.
        /// </summary>
        internal static EvaluationState GetEvaluationState(this IPropertyDescriptionData propertyDescriptionData)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionData);
            return propertyDescriptionData.EvaluationState switch
            {
                PropertyEvaluationState.Default => EvaluationState.Default,
                PropertyEvaluationState.Override => EvaluationState.EvaluationOverridden,
                PropertyEvaluationState.Undefined => EvaluationState.Undefined,
                PropertyEvaluationState.Calculate => EvaluationState.Auto,
                PropertyEvaluationState.Evaluate => EvaluationState.Manual,
                PropertyEvaluationState.DefaultInherit => EvaluationState.DefaultInherited,
                PropertyEvaluationState.Inherit => EvaluationState.Inherited,
                PropertyEvaluationState.Blocked => EvaluationState.Inherited,
                PropertyEvaluationState.OverrideInherit => propertyDescriptionData.IsConstantEditable
                    ? EvaluationState.Auto
                    : EvaluationState.InheritanceOverridden,
                null => EvaluationState.NotApplicable,
                _ => throw new ArgumentOutOfRangeException(nameof(propertyDescriptionData.EvaluationState), propertyDescriptionData.EvaluationState, null)
            };
        }
    }
}
