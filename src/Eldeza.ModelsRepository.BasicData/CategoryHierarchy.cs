/*
 * Holds an ordered, unchangeable list of category names running from the top level at index 0 to
 * the bottom level at the end, and compares hierarchies by value. IsHidden is worked out once in
 * the constructor. Equality and hashing both walk the names in order, so two hierarchies with the
 * same names in the same order are equal and hash alike.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.BasicData;

public sealed class CategoryHierarchy : IEquatable<CategoryHierarchy>
{
    public static readonly CategoryHierarchy Empty = new(ConstantList<CategoryName>.Empty);
    private readonly ConstantList<CategoryName> _hierarchy;

    public CategoryHierarchy(ConstantList<CategoryName> hierarchy)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(hierarchy.IsValid, "hierarchy");
        _hierarchy = hierarchy;
        // The list is constant, so this flag is computed once here and stays correct for the life
        // of the object; it is true if any level equals the built-in hidden category.
        IsHidden = _hierarchy.Any(h => h.Equals(BuiltInCategories.Hidden));
    }

    public ReadOnlyList<CategoryName> Hierarchy => _hierarchy;
    public bool IsHidden { get; }

    public CategoryName TopLevel()
    {
        // Requires a non-empty hierarchy; Empty has no level to return.
        return Hierarchy[0];
    }

    public CategoryName BottomLevel()
    {
        // Same precondition as TopLevel; for a single-level hierarchy both methods return the same
        // name.
        return _hierarchy[_hierarchy.Count - 1];
    }

    public bool Equals(CategoryHierarchy? other)
    {
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        // Order matters: [A, B] and [B, A] are not equal.
        return Hierarchy.SequenceEqual(other.Hierarchy);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;
        return obj is CategoryHierarchy h && Equals(h);
    }

    public override int GetHashCode()
    {
        // Folding element hashes in order from 0 matches the ordered equality above; Empty hashes
        // to 0.
        var h = 0;
        foreach (var @as in Hierarchy)
            h = EqualityRoutine.HashCombine(h, @as.GetHashCode());
        return h;
    }
}
