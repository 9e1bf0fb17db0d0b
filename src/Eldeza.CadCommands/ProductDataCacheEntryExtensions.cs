/*
 * Answers category questions about a cached product entry by reading its product data and then
 * that data's category hierarchy, either of which may be unavailable. The methods ending in
 * OrEmpty answer true when either read fails, so callers that negate them reject unreadable
 * entries. IsEntryOfGivenCategoryProduct answers false in that case instead.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Prisarix;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadCommands;

public static class ProductDataCacheEntryExtensions
{
    /// <summary>
    /// Succeeds only when both reads succeed. The entry is not null-checked here because each
    /// public method checks it before calling.
    /// </summary>
    private static bool TryGetCategoryHierarchy(
        this IDataCacheEntry<IProductData> entry,
        [MaybeNullWhen(returnValue: false)] out CategoryHierarchy categoryHierarchy)
    {
        if (!entry
                .TryGetData(out var productData))
        {
            categoryHierarchy = null;

            return false;
        }

        // The hierarchy is itself read through TryGetData, so a product whose data loaded but
        // whose hierarchy data is unavailable still fails.
        return productData
            .CategoryHierarchy
            .TryGetData(out categoryHierarchy);
    }

    public static bool IsEntryOfTemplateProductOrEmpty(
        this IDataCacheEntry<IProductData> entry)
    {
        Guard.ThrowIf.Argument
            .IsNull(entry, nameof(entry));

        if (!TryGetCategoryHierarchy(entry, out var categoryHierarchy))
        {
            return true;
        }
        return categoryHierarchy
            .HasCategory(BuiltInCategories.Template);
    }

    public static bool IsEntryOfNonModelProductOrEmpty(
        this IDataCacheEntry<IProductData> entry)
    {
        Guard.ThrowIf.Argument
            .IsNull(entry, nameof(entry));

        if (!TryGetCategoryHierarchy(entry, out var categoryHierarchy))
        {
            return true;
        }
        // True if either category is present; for example, a documentation set that is not a
        // template still returns true.
        return categoryHierarchy
                .HasCategory(BuiltInCategories.Template)
            || categoryHierarchy
                .HasCategory(BuiltInCategories.DocumentationSets);
    }

    public static bool IsEntryOfLeaderTemplateProductOrEmpty(
        this IDataCacheEntry<IProductData> entry)
    {
        Guard.ThrowIf.Argument
            .IsNull(entry, nameof(entry));

        if (!TryGetCategoryHierarchy(entry, out var categoryHierarchy))
        {
            return true;
        }
        return categoryHierarchy
            .HasCategory(BuiltInCategories.LeaderTemplates);
    }

    public static bool IsEntryOfImportedFromIFCProductOrEmpty(
        this IDataCacheEntry<IProductData> entry)
    {
        Guard.ThrowIf.Argument
            .IsNull(entry, nameof(entry));

        if (!TryGetCategoryHierarchy(entry, out var categoryHierarchy))
        {
            return true;
        }
        return categoryHierarchy
            .HasCategory(BuiltInCategories.ImportedFromIFC);
    }

    public static bool IsEntryOfGivenCategoryProduct(
        this IDataCacheEntry<IProductData> entry,
        CategoryName categoryName)
    {
        Guard.ThrowIf.Argument
            .IsNull(entry, nameof(entry));
        // categoryName is checked as well because it is handed straight to HasCategory.
        Guard.ThrowIf.Argument
            .IsNull(categoryName, nameof(categoryName));

        if (!TryGetCategoryHierarchy(entry, out var categoryHierarchy))
        {
            return false;
        }
        return categoryHierarchy
            .HasCategory(categoryName);
    }
}
