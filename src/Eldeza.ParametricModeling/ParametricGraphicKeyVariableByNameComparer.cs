/*
 * Orders key variables by name using ordinal comparison, which is the sort ParametricGraphicKey
 * applies to its variables.
 */
namespace Eldeza.ParametricModeling;

internal sealed class ParametricGraphicKeyVariableByNameComparer : IComparer<ParametricGraphicKeyVariable>
{
    public int Compare(ParametricGraphicKeyVariable left, ParametricGraphicKeyVariable right)
    {
        return string.Compare(left.Name, right.Name, StringComparison.Ordinal);
    }
}
