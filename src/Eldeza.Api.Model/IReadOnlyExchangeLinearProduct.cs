using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model;

/// <summary>
/// A linear product of a built exchange model.
/// </summary>
public interface IReadOnlyExchangeLinearProduct : IReadOnlyNewExchangeProduct
{
    /// <summary>
    /// The length of the segment.
    /// </summary>
    Length Length { get; }

    /// <summary>
    /// The cross-section profile of the segment.
    /// </summary>
    LinearProfile Profile { get; }
}
