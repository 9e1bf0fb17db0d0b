/*
 * Wraps a non-null category name string with value equality, so instances can be compared or used
 * as keys by text rather than by reference. Equality and hashing both use ordinal, case-sensitive
 * comparison.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData;

public sealed class CategoryName : IEquatable<CategoryName>
{
    public CategoryName(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name, "name");
        Name = name;
    }

    public string Name { get; }

    public bool Equals(CategoryName? other)
    {
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        // String == is ordinal, so "Walls" and "walls" are different categories.
        return Name == other.Name;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;
        return obj is CategoryName h && Equals(h);
    }

    public override int GetHashCode()
    {
        // Ordinal hashing matches the ordinal == above, keeping equal names in the same hash
        // bucket.
        return Name.GetHashCode(StringComparison.Ordinal);
    }

    [Sun(4, "2.3.2", "Debugger may show human readable name")]
    public override string ToString()
    {
        return Name;
    }
}
