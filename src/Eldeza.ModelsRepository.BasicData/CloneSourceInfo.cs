using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// One object to clone and the transformation to apply to the copy.
/// </summary>
[Sun(6, "2.3.2", "true color")]
public sealed record CloneSourceInfo(ProductInstanceOrFamilyId SourceId, TransformationMatrix TransformBy)
{
    /// <summary>
    /// What the copy's insertion carries beside the object (its construction, bindings to keep or drop).
    /// </summary>
    public InsertionDetails Details { get; init; } = InsertionDetails.Empty;
}
