/*
 * Supplies values for mask references (properties, nested properties and the sum) when a partially
 * converted mask is finished. Each constructor sets up one mode and leaves the other modes' fields
 * null. Type-only mode has just a value-info provider. Instance mode also reads values from one
 * instance and falls back to a default text for absent string properties. Sum mode carries only a
 * computed sum and its type. Both property lookups share a generic helper that resolves the data
 * type and optional range first and only then the value, so a reference whose type is unknown
 * yields MaskReferenceValue.Empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CommonValueObjects;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.PropertyValueInfo;

namespace Eldeza.TableView.DataProvider
{
    internal readonly struct TableViewMaskReferenceValueProvider
    {
        /// <summary>
        /// Reads a value for an identifier of type T from an instance, so that one generic helper
        /// serves both plain and nested identifiers.
        /// </summary>
        private delegate bool FamilyFieldValueProvider<in T>(IObjectWithEveryFamily instance, T identifier,
            [MaybeNullWhen(false)] out object? value);

        private readonly object? _sumValue;
        private readonly Type? _sumType;
        private readonly IInstanceWithEveryFamily? _instanceWithEveryFamily;
        private readonly IPropertyValueInfoProvider? _valueInfoProvider;
        /// <summary>
        /// This field is set only in instance mode, the only mode that also has an instance, so the
        /// fallback path that reads it is reached only when it is set.
        /// </summary>
        private readonly string? _defaultValueForStringProperties;

        public TableViewMaskReferenceValueProvider(IPropertyValueInfoProvider valueInfoProvider)
        {
            Guard.ThrowIf.Argument.IsNull(valueInfoProvider, nameof(valueInfoProvider));

            _valueInfoProvider = valueInfoProvider;
            _sumValue = null;
            _sumType = null;
            _instanceWithEveryFamily = null;
            _defaultValueForStringProperties = null;
        }

        public TableViewMaskReferenceValueProvider(IInstanceWithEveryFamily instanceWithEveryFamily,
            IPropertyValueInfoProvider valueInfoProvider, string defaultValueForStringProperties)
        {
            Guard.ThrowIf.Argument.IsNull(defaultValueForStringProperties, nameof(defaultValueForStringProperties));
            Guard.ThrowIf.Argument.IsNull(instanceWithEveryFamily, nameof(instanceWithEveryFamily));
            Guard.ThrowIf.Argument.IsNull(valueInfoProvider, nameof(valueInfoProvider));

            _instanceWithEveryFamily = instanceWithEveryFamily;
            _valueInfoProvider = valueInfoProvider;
            _defaultValueForStringProperties = defaultValueForStringProperties;

            _sumValue = null;
            _sumType = null;
        }

        /// <summary>
        /// Sum mode has no value-info provider, so a property lookup on it fails the field guard in
        /// the generic helper. Only GetSumValue is usable in this mode.
        /// </summary>
        public TableViewMaskReferenceValueProvider(object sumValue, Type sumType)
        {
            Guard.ThrowIf.Argument.IsNull(sumType, nameof(sumType));
            Guard.ThrowIf.Argument.IsNull(sumValue, nameof(sumValue));

            _sumValue = sumValue;
            _sumType = sumType;

            _valueInfoProvider = null;
            _instanceWithEveryFamily = null;
            _defaultValueForStringProperties = null;
        }

        /// <inheritdoc />
        public MaskReferenceValue GetPropertyValue(FamilyFieldIdInHierarchy idInHierarchy)
        {
            Guard.ThrowIf.Argument.IsNull(idInHierarchy, nameof(idInHierarchy));

            static bool Provider(IObjectWithEveryFamily instance, FamilyFieldIdInHierarchy id,
                [MaybeNullWhen(false)] out object? value)
            {
                // The same identifier serves both the type and range lookup and the value read
                // through TryGetPropertyValueInHierarchy.
                return instance.TryGetPropertyValueInHierarchy(id, out value, false);
            }

            return GetPropertyValue(idInHierarchy, id => id, Provider);
        }

        /// <inheritdoc />
        public MaskReferenceValue GetPropertyValue(NestedFamilyFieldIdInHierarchy identifier)
        {
            Guard.ThrowIf.Argument.IsNull(identifier, nameof(identifier));

            static bool Provider(IObjectWithEveryFamily instance, NestedFamilyFieldIdInHierarchy id,
                [MaybeNullWhen(false)] out object? value)
            {
                // (!) Nested properties cannot have inheritance; 
                // NestedFamilyFieldIdInHierarchy uses FamilyfieldIdInHierarchy type in  TryGetPropertyValue 
                // to get PathInHierarchy property and NestedIdentifier only
                return instance.TryGetPropertyValue(id, out value);
            }

            // The type and range are looked up with the last identifier of the nested hierarchy,
            // while the value is read with the whole nested identifier.
            return GetPropertyValue(identifier, id => id.IdentifiersHierarchy.Last(), Provider);
        }

        /// <inheritdoc />
        public MaskReferenceValue GetSumValue(SummationKind summationKind)
        {
            // Without a sum (both non-sum modes), the value is empty and the type follows the
            // kind: string for Text, double for any other kind.
            if (_sumValue == null || _sumType == null)
            {
                var dataType = summationKind == SummationKind.Text ? typeof(string) : typeof(double);
                return new MaskReferenceValue(Optional<object>.None, dataType, Optional<RangeValues>.None);
            }

            return new MaskReferenceValue(_sumValue, _sumType, Optional<RangeValues>.None);
        }

        private MaskReferenceValue GetPropertyValue<T>(T identifier,
            Func<T, FamilyFieldIdInHierarchy> actualFamilyFieldIdProvider,
            FamilyFieldValueProvider<T> familyFieldValueProvider)
        {
            // We must check if the TryResolveMaskReference method correctly creates provider with original identifier
            // because of the actualFamilyFieldIdProvider mechanics.
            Guard.ThrowIf.Field.IsNull(_valueInfoProvider, nameof(_valueInfoProvider));

            var actualFamilyFieldId = actualFamilyFieldIdProvider.Invoke(identifier);
            // An unknown data type ends the lookup before the range or value is read, returning
            // Empty.
            if (!_valueInfoProvider.TryProvidePropertyValueType(actualFamilyFieldId, out var dataType))
            {
                return MaskReferenceValue.Empty;
            }

            var rangeValues = Optional<RangeValues>.None;
            // A range is optional, and its absence does not affect the result's success.
            if (_valueInfoProvider.TryProvideRangeValidValues(actualFamilyFieldId, out var range))
            {
                rangeValues = range;
            }

            // Type-only mode reports the type and range with no value.
            if (_instanceWithEveryFamily == null)
            {
                return new MaskReferenceValue(Optional<object>.None, dataType, rangeValues);
            }

            if (familyFieldValueProvider.Invoke(_instanceWithEveryFamily, identifier, out var value))
            {
                return new MaskReferenceValue(value, dataType, rangeValues);
            }

            // The instance lacks the value. A string-typed property gets the default text, without
            // range values, and any other type gets Empty. Example: with a default of "-", a
            // missing string property yields "-" typed as string.
            return GetDefaultStringValueOrEmpty(dataType);
        }

        private MaskReferenceValue GetDefaultStringValueOrEmpty(Type dataType)
        {
            Guard.ThrowIf.Field.IsNull(_defaultValueForStringProperties, nameof(_defaultValueForStringProperties));
            return dataType == typeof(string)
                ? new MaskReferenceValue(_defaultValueForStringProperties, dataType, Optional<RangeValues>.None)
                : MaskReferenceValue.Empty;
        }
    }
}
