using Prisarix.Common.Guard;

namespace Eldeza.Api.Model;

/// <summary>
/// Treats two containers as equal when their key properties match; Properties are ignored, so
/// containers with the same key values but different other values count as equal.
/// </summary>
internal sealed class PropertyContainerEqualityComparer : IEqualityComparer<IReadOnlyExchangePropertyContainer>
{
    public bool Equals(IReadOnlyExchangePropertyContainer? x, IReadOnlyExchangePropertyContainer? y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (x == null || y == null)
        {
            return false;
        }

        var xKeyProps = x.KeyProperties.Values;
        var yKeyProps = y.KeyProperties.Values;

        if (xKeyProps.Count != yKeyProps.Count)
        {
            return false;
        }

        foreach (var kvp in xKeyProps)
        {
            if (!yKeyProps.TryGetValue(kvp.Key, out var yValue))
            {
                return false;
            }

            // The static object.Equals handles null values, so two null values are equal and null
            // against non-null is not.
            if (!Equals(kvp.Value.Value, yValue.Value))
            {
                return false;
            }
        }

        return true;
    }

    public int GetHashCode(IReadOnlyExchangePropertyContainer obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        var hashCode = 0;
        foreach (var kvp in obj.KeyProperties.Values)
        {
            var keyHashCode = kvp.Key.GetHashCode();
            var valueHashCode = kvp.Value.Value?.GetHashCode() ?? 0;

            // Each entry adds its own key-value XOR to the sum, so the result does not depend on
            // dictionary order, in line with Equals.
            hashCode += (keyHashCode ^ valueHashCode).GetHashCode();
        }

        return hashCode;
    }
}
