/*
 * Combines the state of one property across several property instances. It is seeded from the
 * first SinglePropertyState, then MergeWith is called once for each further source. Each flag, the
 * evaluation state and the value survive only while every merged source agrees; on the first
 * disagreement the field becomes null and stays null. Range valid values are narrowed to the
 * intersection of all sources, and evaluation dependencies survive only when a single source was
 * seen. The shared Empty instance has every field null and empty ranges, so merging into it
 * changes nothing and returns false.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Extensions;
using System.Collections;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
#nullable disable
    internal sealed class PropertyMergedState
    {
        private object _value;
        private PropertyEvaluationState? _evaluationState;

        private bool? _isUnlockEditable;
        private bool? _isUnlocked;
        private bool? _isMetaDataEditable;
        private bool? _isConstantEditAllowed;
        private bool? _isFormulaEditAllowed;
        private bool? _isDiscardAllowed;
        private bool? _isDefault;

        /// <summary>
        /// Seeds every field from the first source; reading Value, EvaluationState or
        /// EvaluationDependencies makes that source evaluate its property instance.
        /// </summary>
        public PropertyMergedState(SinglePropertyState attributesProvider)
        {
            _value = attributesProvider.Value;
            _evaluationState = attributesProvider.EvaluationState;
            EvaluationDependencies = attributesProvider.EvaluationDependencies;
            _isDefault = attributesProvider.IsDefault;
            _isUnlocked = attributesProvider.IsUnlocked;
            _isUnlockEditable = attributesProvider.IsUnlockEditable;
            _isMetaDataEditable = attributesProvider.IsMetaDataEditable;
            _isConstantEditAllowed = attributesProvider.IsConstantEditAllowed;
            _isFormulaEditAllowed = attributesProvider.IsFormulaEditAllowed;
            _isDiscardAllowed = attributesProvider.IsDiscardAllowed;
            RangeValidValues = attributesProvider.RangeValues;
        }

        private PropertyMergedState()
        {
            RangeValidValues = RangeValues.Empty;
        }

        /// <summary>
        /// Shared across callers; this is only harmless because every merge step returns early on
        /// null fields and empty ranges.
        /// </summary>
        public static readonly PropertyMergedState Empty = new();

        public bool? IsUnlocked => _isUnlocked;
        public bool? IsDefault => _isDefault;
        public bool? IsMetaDataEditable => _isMetaDataEditable;
        public bool? IsUnlockEditable => _isUnlockEditable;
        public bool? IsDiscardAllowed => _isDiscardAllowed;
        public bool? IsConstantEditAllowed => _isConstantEditAllowed;
        public bool? IsFormulaEditAllowed => _isFormulaEditAllowed;
        public object Value => _value;
        public PropertyEvaluationState? EvaluationState => _evaluationState;
        public EvaluationDependencies EvaluationDependencies { get; private set; }
        public RangeValues RangeValidValues { get; private set; }

        /// <summary>
        /// Returns true when at least one field still matched or the range intersection is
        /// non-empty. Example: stored IsDefault true and IsUnlocked false, incoming true and true,
        /// gives IsDefault true, IsUnlocked null and a result of true. Fields already null skip
        /// their accessor, so the source is not queried for them.
        /// </summary>
        public bool MergeWith(SinglePropertyState propertyState)
        {
            var hasCommonData = false;

            MergeState(ref _isDefault, propertyState, static p => p.IsDefault, ref hasCommonData);
            MergeState(ref _isUnlocked, propertyState, static p => p.IsUnlocked, ref hasCommonData);
            MergeState(ref _isUnlockEditable, propertyState, static p => p.IsUnlockEditable, ref hasCommonData);
            MergeState(ref _isMetaDataEditable, propertyState, static p => p.IsMetaDataEditable, ref hasCommonData);
            MergeState(ref _isDiscardAllowed, propertyState, static p => p.IsDiscardAllowed, ref hasCommonData);
            MergeState(ref _isConstantEditAllowed, propertyState, static p => p.IsConstantEditAllowed, ref hasCommonData);
            MergeState(ref _isFormulaEditAllowed, propertyState, static p => p.IsFormulaEditAllowed, ref hasCommonData);
            MergeState(ref _evaluationState, propertyState, static v => v.EvaluationState, ref hasCommonData);

            MergePropertyValue(ref _value, propertyState, static p => p.Value, ref hasCommonData);

            MergeRangeValuesWith(propertyState.RangeValues, ref hasCommonData);

            // Dependencies belong to a single source, so they are cleared after any merge, even
            // when every value agreed.
            EvaluationDependencies = null;
            return hasCommonData;
        }

        /// <summary>
        /// Null means the sources already disagreed, so the field stays null and the accessor is
        /// not called. Otherwise the incoming value is compared with the stored underlying value.
        /// </summary>
        private static void MergeState<TState>(ref TState? state, SinglePropertyState propertyState, StateAccessor<TState> stateAccessor, ref bool hasCommonData) where TState : struct
        {
            if (state is null) return;

            var accessorState = stateAccessor(propertyState);

            if (!accessorState.Equals(state))
            {
                state = null;
            }
            else
            {
                hasCommonData = true;
            }
        }

        /// <summary>
        /// Values that are non-string collections on both sides are compared with EqualsCollection
        /// rather than by reference. Anything else, including a null incoming value or a mix of
        /// collection and non-collection, uses object.Equals, so any mismatch nulls the stored
        /// value.
        /// </summary>
        private static void MergePropertyValue<TValue>(ref TValue state, SinglePropertyState propertyState, StateAccessor<TValue> valueAccessor, ref bool hasCommonData) where TValue : class
        {
            if (state is null) return;

            var value = valueAccessor(propertyState);

            if (IsCollection(value) && IsCollection(state))
            {
                if (!((IEnumerable)value).EqualsCollection((IEnumerable)state))
                {
                    state = null;
                }
                else
                {
                    hasCommonData = true;
                }
            }
            else if (!Equals(value, state))
            {
                state = null;
            }
            else
            {
                hasCommonData = true;
            }
        }

        private static bool IsCollection(object value)
        {
            // Strings are IEnumerable of chars, so they are excluded here and compared with Equals
            // as whole values.
            return value is not string && value is IEnumerable;
        }

        private void MergeRangeValuesWith(RangeValues otherRangeValues, ref bool hasCommonValues)
        {
            // Once the range set is empty it stays empty, so a first source without range values
            // leaves the merged ranges empty for good.
            if (RangeValidValues.Values.Count is 0) return; // RangeValues is Empty, common values cannot be derived.

            var intersection = RangeValidValues.IntersectWith(otherRangeValues);
            // The flag is only ever set, never cleared, so an empty intersection cannot undo
            // agreement found in the fields above.
            if (intersection.Values.Count is > 0)
            {
                hasCommonValues = true;
            }

            RangeValidValues = intersection;
        }

        /// <summary>
        /// Covariant so one accessor shape serves both the nullable struct flags and the object
        /// value.
        /// </summary>
        private delegate TState StateAccessor<out TState>(SinglePropertyState propertyState);
    }
}
