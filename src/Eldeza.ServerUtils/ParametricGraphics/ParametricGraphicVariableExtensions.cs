/*
 * Reports whether a variable's expression is not a plain number. Commas become dots before
 * invariant parsing, so "1,5" gives false and "2*x" gives true.
 */
using System.Globalization;
using Eldeza.CommonValueObjects;

namespace Eldeza.ServerUtils.ParametricGraphics;

public static class ParametricGraphicVariableExtensions
{
    public static bool ValueSetByFunction(this ParametricGraphicVariable variable)
    {
        Guard.ThrowIf.Argument.IsNull(variable, nameof(variable));

        return !double.TryParse(
            variable.Expression.Replace(',', '.'), NumberStyles.Float | NumberStyles.AllowThousands,
            CultureInfo.InvariantCulture, out var _);
    }
}
