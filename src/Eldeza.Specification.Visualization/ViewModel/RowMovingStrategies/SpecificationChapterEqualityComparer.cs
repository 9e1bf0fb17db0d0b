/*
 * Treats two specification chapters as equal when their Ids match ordinally; RowMovingStrategy
 * uses it as the key comparer when it buckets selected groups per chapter.
 */
namespace Eldeza.Specification.Visualization.ViewModel.RowMovingStrategies;

internal sealed class SpecificationChapterEqualityComparer : IEqualityComparer<SpecificationChapter>
{
    public bool Equals(SpecificationChapter? x, SpecificationChapter? y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (x is null)
        {
            return false;
        }

        if (y is null)
        {
            return false;
        }

        // Two distinct chapter objects with the same Id count as equal.
        return string.Equals(x.Id, y.Id, StringComparison.Ordinal);
    }

    public int GetHashCode(SpecificationChapter specificationChapter)
    {
        Guard.ThrowIf.Argument.IsNull(specificationChapter, nameof(specificationChapter));

        // Uses the same ordinal rule as Equals, so equal Ids always produce equal hashes.
        return specificationChapter.Id.GetHashCode(StringComparison.Ordinal);
    }
}
