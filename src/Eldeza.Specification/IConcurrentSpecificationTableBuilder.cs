using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Specification.SpecificationData;

namespace Eldeza.Specification;

/// <summary>
/// Builds the table of a specification view from its cached content.
/// </summary>
public interface IConcurrentSpecificationTableBuilder
{
    /// <summary>
    /// False while the content of the view is not yet in the cache.
    /// </summary>
    bool TryBuildSpecificationTable(ViewId specificationViewId, [MaybeNullWhen(false)] out ITable table);
}
