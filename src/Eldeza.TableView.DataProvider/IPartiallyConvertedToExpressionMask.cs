using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.PropertyValueInfo;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// A mask turned into an expression whose placeholders wait for their references' values.
/// </summary>
public interface IPartiallyConvertedToExpressionMask
{
    /// <summary>
    /// The expression and its parameters with the property types only (no object).
    /// </summary>
    bool TryFinishConversion(IPropertyValueInfoProvider valueInfoProvider, [MaybeNullWhen(false)] out string mask,
        [MaybeNullWhen(false)] out ExpressionParameters parameters);

    /// <summary>
    /// The expression and its parameters with the instance's values.
    /// </summary>
    bool TryFinishConversion(IInstanceWithEveryFamily instanceWithEveryFamily, IPropertyValueInfoProvider valueInfoProvider,
        string defaultValueForAbsentProperties, [MaybeNullWhen(false)] out string mask, [MaybeNullWhen(false)] out ExpressionParameters parameters);

    /// <summary>
    /// The expression and its parameters with a sum's value.
    /// </summary>
    bool TryFinishConversion(object sumValue, Type sumType, [MaybeNullWhen(false)] out string mask,
        [MaybeNullWhen(false)] out ExpressionParameters parameters);
}
