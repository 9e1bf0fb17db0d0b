/*
 * Exposes the available value converters as a read-only list.
 */
using System.Collections.Generic;

namespace Eldeza.ExpressionEvaluator
{
    public interface IValueTypeConvertersSchema
    {
        IReadOnlyList<IValueTypeConverter> Converters { get; }
    }
}
