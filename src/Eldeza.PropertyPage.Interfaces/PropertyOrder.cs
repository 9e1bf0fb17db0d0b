/*
 * Sort key for a property within a usage context, compared by value on both fields.
 */
namespace Eldeza.PropertyPage.Interfaces;

public sealed class PropertyOrder : IEquatable<PropertyOrder>
{
    public PropertyOrder(int order, UsageContextEnum usageContext)
    {
        Order = order;
        UsageContext = usageContext;
    }

    public int Order { get; }

    public UsageContextEnum UsageContext { get; }

    public override string ToString()
    {
        // The text contains a literal backslash followed by n, not a line break.
        return $"{nameof(Order)}: {Order} \\n" +
               $" {nameof(UsageContext)}: {UsageContext}";
    }

    public bool Equals(PropertyOrder? other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return Order == other.Order &&
               UsageContext == other.UsageContext;
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is PropertyOrder other &&
               Equals(other);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Multiplying by 397 spreads Order before the context is mixed in, and unchecked lets
            // large orders wrap. Example: Order 2 with a context whose value is 1 gives 794 ^ 1 =
            // 795.
            return (Order * 397) ^ (int)UsageContext;
        }
    }
}
