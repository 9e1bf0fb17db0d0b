using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Helpers for querying a category hierarchy.
/// </summary>
[Sun(6, "2.3.2", "true color")]
public static class CategoryHierarchyExtensions
{
    /// <summary>
    ///     Determines whether the specified category hierarchy has a category.
    /// </summary>
    /// <param name="categoryHierarchy">The category hierarchy to check.</param>
    /// <param name="categoryName">The category to find.</param>
    /// <returns>
    ///     <see langword="true" /> if <paramref name="categoryHierarchy" /> contains <paramref name="categoryName" />; otherwise
    ///     <see langword="false" />.
    /// </returns>
    /// <exception cref="FluentArgumentNullException">
    ///     <paramref name="categoryHierarchy" /> or <paramref name="categoryName" /> is <see langword="null" />.
    /// </exception>
    [Sun(13, "2.3.2", "disabled argument name style")]
    public static bool HasCategory(this CategoryHierarchy categoryHierarchy, CategoryName categoryName)
    {
        Guard.ThrowIf.Argument.IsNull(categoryHierarchy, "categoryHierarchy");
        Guard.ThrowIf.Argument.IsNull(categoryName, "categoryName");
        // Matches at any level, not just the top or bottom, using name equality rather than
        // reference identity.
        return categoryHierarchy.Hierarchy.Any(h => h.Equals(categoryName));
    }
}
