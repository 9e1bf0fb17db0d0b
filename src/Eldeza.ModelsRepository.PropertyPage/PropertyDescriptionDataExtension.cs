/*
 * Converts the flags of property description data into the lock and evaluation states shown by the
 * property page, with argument null checks and an exception for evaluation states that are not
 * listed.
 */
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using System;

namespace Eldeza.ModelsRepository.PropertyPage
{
    internal static class PropertyDescriptionDataExtension
    {
        /// <summary>
        /// When metadata is not editable the lock is Undefined whatever IsUnlocked holds; otherwise
        /// the nullable IsUnlocked gives Unlocked for true, Locked for false and Switcher for null.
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
        /// A constant gives Default, a formula or a transient calculation Auto, their inherited
        /// forms DefaultInherited and Inherited, a state with no valid value Undefined. A null
        /// state gives NotApplicable, and any value not listed throws.
        /// </summary>
        internal static EvaluationState GetEvaluationState(this IPropertyDescriptionData propertyDescriptionData)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionData);
            // Four error states share Undefined and both calculated kinds share Auto, so the
            // mapping cannot be reversed; an enum value not listed here reaches the discard arm
            // and throws ArgumentOutOfRangeException.
            return propertyDescriptionData.EvaluationState switch
            {
                PropertyEvaluationState.Constant => EvaluationState.Default,
                PropertyEvaluationState.Function => EvaluationState.Auto,
                PropertyEvaluationState.TransientlyCalculated => EvaluationState.Auto,
                PropertyEvaluationState.ConstantInherit => EvaluationState.DefaultInherited,
                PropertyEvaluationState.FunctionInherit => EvaluationState.Inherited,
                PropertyEvaluationState.CyclicDependency or PropertyEvaluationState.CalculationError
                    or PropertyEvaluationState.DependenciesMissing
                    or PropertyEvaluationState.IndirectDependenciesMissing => EvaluationState.Undefined,
                null => EvaluationState.NotApplicable,
                _ => throw new ArgumentOutOfRangeException(nameof(propertyDescriptionData.EvaluationState), propertyDescriptionData.EvaluationState, null)
            };
        }
    }
}
