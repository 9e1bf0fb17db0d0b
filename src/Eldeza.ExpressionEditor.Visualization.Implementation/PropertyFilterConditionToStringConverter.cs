/*
 * Renders a filter condition as display text: the localized comparison operator, a space, then the
 * reference value. Constant values are formatted by a type-specific to-string converter looked up
 * by the value's type. Formula values are split into substrings using the current family facade
 * data and joined back together. Only the constant path can fail, and it fails when no converter
 * exists for the value's type.
 */
using System;
using System.Linq;
using System.Text;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsToStringConverting.ToStringConverters;

namespace Eldeza.ExpressionEditor.Visualization.Implementation
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class PropertyFilterConditionToStringConverter : IPropertyFilterConditionToStringConverter
    {
        private readonly IConcurrentToStringConvertersProvider _toStringConvertersProvider;
        private readonly IConcurrentActualFamilyFacadesDataProvider _actualFamilyFacadesDataProvider;
        private readonly IConcurrentReferenceValueFormulaRepresentationConverter _referenceValueFormulaRepresentationConverter;
        /// <summary>
        /// Produces the localized text for the comparison operator; it is used by both value
        /// branches.
        /// </summary>
        private readonly ConcurrentLocalizedEnumConverter<ComparisonOperator> _operatorToStringConverter = new();
        
        public PropertyFilterConditionToStringConverter(
            IConcurrentToStringConvertersProvider toStringConvertersProvider,
            IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider,
            IConcurrentReferenceValueFormulaRepresentationConverter referenceValueFormulaRepresentationConverter)
        {
            Guard.ThrowIf.Argument.IsNull(referenceValueFormulaRepresentationConverter);
            Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider);
            Guard.ThrowIf.Argument.IsNull(toStringConvertersProvider);
            
            _toStringConvertersProvider = toStringConvertersProvider;
            _actualFamilyFacadesDataProvider = actualFamilyFacadesDataProvider;
            _referenceValueFormulaRepresentationConverter = referenceValueFormulaRepresentationConverter;
        }

        public bool TryConvert(IFilterExpressionCondition condition, out string converted)
        {
            Guard.ThrowIf.Argument.IsNull(condition);

            // Any ReferenceValueType other than Constant or Formula throws instead of returning
            // false.
            return condition.ReferenceValue.ReferenceValueType switch
            {
                ReferenceValueType.Constant => 
                    TryConvert(condition.ReferenceValue.ConstantValue, condition.Operator, out converted),
                ReferenceValueType.Formula =>  
                    TryConvert(condition.ReferenceValue.FormulaValue, condition.Operator, out converted),
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        private bool TryConvert(
            Eldeza.CommonValueObjects.TypedObject? referenceValue, 
            ComparisonOperator @operator, 
            out string converted)
        {
            // The null-forgiving operator means a null constant value is not handled here. The
            // converter lookup is keyed on the type carried with the typed value.
            if (_toStringConvertersProvider.TryGetConverter(referenceValue!.Type, out var converter))
            {
                var convertedOperator = _operatorToStringConverter.Convert(@operator);
                var convertedValue = converter.Convert(referenceValue.Value);
                converted = convertedOperator + " " + convertedValue;
                return true;
            }

            // No converter for the value's type leaves the output empty and reports failure, and
            // the operator is never converted.
            converted = string.Empty;
            return false;
        }
        
        /// <summary>
        /// This branch has no failure path and always returns true.
        /// </summary>
        private bool TryConvert(ReferenceValueFormula? formula, ComparisonOperator @operator, out string converted)
        {
            var convertedOperator = _operatorToStringConverter.Convert(@operator);
            // Family data is fetched on every call, so the split reflects the facades as they
            // currently are.
            var convertedFormula = _referenceValueFormulaRepresentationConverter
                .SplitToSubstrings(formula!, _actualFamilyFacadesDataProvider.GetActualFamilyFacadesData())
                .Select(s => s.Text)
                .Aggregate(new StringBuilder(), (stringBuilder, substring) => stringBuilder.Append(substring))
                .ToString();

            converted = convertedOperator + " " + convertedFormula;
            return true;
        }
    }
}
