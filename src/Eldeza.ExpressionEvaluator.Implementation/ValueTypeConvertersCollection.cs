using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ExpressionEvaluator.Implementation;

/// <summary>
/// Looks up converters by (from, to) pair.
/// </summary>
public sealed class ValueTypeConvertersCollection
{
    private readonly ConstantDictionary<(Type from, Type to), IValueTypeConverter> _converters;

    internal ValueTypeConvertersCollection(ReadOnlyList<IValueTypeConverter> converters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(converters.IsValid, nameof(converters));

        // Each (From, To) pair is a dictionary key, so two converters for the same pair cannot
        // both be kept.
        _converters = converters.ToConstantDictionary(c => (c.From, c.To));
    }

    /// <summary>
    /// Whether a converter serves the (from, to) pair.
    /// </summary>
    public bool CanConvert(Type from, Type to) => _converters.ContainsKey((from, to));

    /// <summary>
    /// Converts the value with the converter of the (TFrom, TTo) pair; a pair no converter serves
    /// throws.
    /// </summary>
    public TTo Convert<TFrom, TTo>(ExpressionEvaluationContext evaluationContext, TFrom value)
    {
        Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));

        return ((IValueTypeConverter<TFrom, TTo>)_converters[(typeof(TFrom), typeof(TTo))]).Convert(evaluationContext, value);
    }
}
