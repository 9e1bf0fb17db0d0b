/*
 * A stack-only view over one property instance that supplies the flags, value and ranges
 * PropertyMergedState reads. Values come lazily from the instance, the custom value setter
 * provider and the range provider. The evaluated value and the editability flag are cached in the
 * struct itself, so each copy passed by value fills its own cache and the caller's copy stays
 * empty.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
#nullable disable
    internal ref struct SinglePropertyState
    {
        private readonly IReadOnlyPropertyInstance _propertyInstance;
        private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _setterProvider;
        private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;

        private IPropertyInstanceValue _propertyInstanceValue;
        private bool? _isEditable;

        public SinglePropertyState(IReadOnlyPropertyInstance propertyInstance, IConcurrentCustomPropertyInstanceValueSetterProvider setterProvider, IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
        {
            // Caches start empty so the first read of the value or of editability goes to the
            // property instance.
            _propertyInstanceValue = null;
            _isEditable = null;

            ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
            ThrowIf.Argument.IsNull(setterProvider, nameof(setterProvider));
            ThrowIf.Argument.IsNull(propertyInstance, nameof(propertyInstance));

            _propertyInstance = propertyInstance;
            _setterProvider = setterProvider;
            _rangeValidValuesProvider = rangeValidValuesProvider;
        }

        /// <summary>
        /// Not cached: every read asks the range provider again.
        /// </summary>
        public RangeValues RangeValues => _rangeValidValuesProvider.GetRangeValidValues(_propertyInstance);

        public object Value => PropertyInstanceValue.Value;

        public PropertyEvaluationState EvaluationState => PropertyInstanceValue.EvaluationState;

        public EvaluationDependencies EvaluationDependencies => PropertyInstanceValue.EvaluationDependencies;

        public bool IsDefault => _propertyInstance.IsDefault;

        public bool IsUnlocked => _propertyInstance.IsUnlocked;

        private bool IsConstantAllowed => _propertyInstance.IsConstantAllowed;

        /// <summary>
        /// IsEditable is read once per struct copy and reused by the derived flags below.
        /// </summary>
        public bool IsMetaDataEditable => _isEditable ??= _propertyInstance.IsEditable;

        /// <summary>
        /// Every derived flag is false whenever the metadata is not editable.
        /// </summary>
        public bool IsUnlockEditable => IsMetaDataEditable && _propertyInstance.IsUnlockEditable;

        /// <summary>
        /// Discard and formula editing are both blocked as soon as a custom setter exists for the
        /// field.
        /// </summary>
        public bool IsDiscardAllowed => IsMetaDataEditable && !HasCustomSetter;

        public bool IsFormulaEditAllowed => IsMetaDataEditable && !HasCustomSetter;

        /// <summary>
        /// A custom setter takes precedence: if one exists, only whether it forces read-only
        /// counts, even when the metadata is not editable. Without a setter, both editability and
        /// constant permission are required.
        /// </summary>
        public bool IsConstantEditAllowed
        {
            get
            {
                if (_setterProvider.TryGetCustomValueSetter(_propertyInstance.FieldId, out var customSetter))
                {
                    return !customSetter.IsReadOnlyForced();
                }

                return IsMetaDataEditable && IsConstantAllowed;
            }
        }

        /// <summary>
        /// Evaluate runs on the first read of Value, EvaluationState or EvaluationDependencies and
        /// is cached for later reads on the same copy.
        /// </summary>
        private IPropertyInstanceValue PropertyInstanceValue => _propertyInstanceValue ??= _propertyInstance.Evaluate();

        /// <summary>
        /// Queries the provider on every read and discards the setter; only its existence matters
        /// here.
        /// </summary>
        private bool HasCustomSetter => _setterProvider.TryGetCustomValueSetter(_propertyInstance.FieldId, out _);
    }
}
