/*
 * Holds a mask string with its mask references and finishes turning them into an expression string
 * plus parameters. Each of the three public TryFinishConversion overloads checks its arguments,
 * wraps them in a TableViewMaskReferenceValueProvider in one of its three modes (value types only,
 * values of one instance, or a computed sum) and hands that provider to the TryFinishConversion
 * overload that takes a provider. That overload reports success and fills both out values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.References;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.DataProvider
{
    internal sealed partial class PartiallyConvertedToExpressionMask : IPartiallyConvertedToExpressionMask
    {
        private readonly ConstantList<IMaskReference> _references;
        private readonly string _mask;

        /// <summary>
        /// Rejects a default (uninitialized) reference list and a null mask, so both fields are set
        /// once construction succeeds. An empty mask string is accepted.
        /// </summary>
        public PartiallyConvertedToExpressionMask(string mask, ConstantList<IMaskReference> references)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(references.IsValid, nameof(references));
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));

            _mask = mask;
            _references = references;
        }

        /// <inheritdoc />
        public bool TryFinishConversion(IPropertyValueInfoProvider valueInfoProvider,
            [MaybeNullWhen(false)] out string mask, [MaybeNullWhen(false)] out ExpressionParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(valueInfoProvider, nameof(valueInfoProvider));

            // Type-only mode: the provider knows property data types and ranges but has no
            // instance, so property references resolve without values.
            var valueProvider = new TableViewMaskReferenceValueProvider(valueInfoProvider);
            return TryFinishConversion(valueProvider, out mask, out parameters);
        }

        /// <inheritdoc />
        public bool TryFinishConversion(IInstanceWithEveryFamily instanceWithEveryFamily,
            IPropertyValueInfoProvider valueInfoProvider, string defaultValueForAbsentProperties,
            [MaybeNullWhen(false)] out string mask, [MaybeNullWhen(false)] out ExpressionParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(defaultValueForAbsentProperties, nameof(defaultValueForAbsentProperties));
            Guard.ThrowIf.Argument.IsNull(valueInfoProvider, nameof(valueInfoProvider));
            Guard.ThrowIf.Argument.IsNull(instanceWithEveryFamily, nameof(instanceWithEveryFamily));

            // Instance mode: property values come from this instance, and a string property it
            // lacks falls back to defaultValueForAbsentProperties.
            var valueProvider = new TableViewMaskReferenceValueProvider(instanceWithEveryFamily,
                valueInfoProvider, defaultValueForAbsentProperties);
            return TryFinishConversion(valueProvider, out mask, out parameters);
        }

        /// <inheritdoc />
        public bool TryFinishConversion(object sumValue, Type sumType, [MaybeNullWhen(false)] out string mask,
            [MaybeNullWhen(false)] out ExpressionParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(sumType, nameof(sumType));
            Guard.ThrowIf.Argument.IsNull(sumValue, nameof(sumValue));

            // Sum mode: only the sum reference gets a value, because this provider has no
            // value-info provider for property lookups.
            var valueProvider = new TableViewMaskReferenceValueProvider(sumValue, sumType);
            return TryFinishConversion(valueProvider, out mask, out parameters);
        }
    }
}
