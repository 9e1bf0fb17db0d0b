/*
 * The non-generic part exposes the source and target types, and the generic part converts a value
 * using the evaluation context.
 */
using System;

namespace Eldeza.ExpressionEvaluator
{
    public interface IValueTypeConverter
    {
        Type From { get; }
        Type To { get; }
    }

    public interface IValueTypeConverter<in TFrom, out TTo> : IValueTypeConverter
    {
        TTo Convert(ExpressionEvaluationContext evaluationContext, TFrom from);
    }
}
