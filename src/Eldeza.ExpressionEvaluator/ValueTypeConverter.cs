/*
 * Base converter that derives From and To from its type arguments, leaving only Convert to
 * implement.
 */
using System;

namespace Eldeza.ExpressionEvaluator
{
    public abstract class ValueTypeConverter<TFrom, TTo> : IValueTypeConverter<TFrom, TTo>
    {
        public Type From => typeof(TFrom);
        public Type To => typeof(TTo);

        public abstract TTo Convert(ExpressionEvaluationContext context, TFrom from);
    }
}
