using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.Reactors;

/// <summary>
/// The tests on product instance ids that the construction display values make.
/// </summary>
internal static class ProductInstanceIdExtensions
{
    /// <summary>
    /// Whether the id names no instance.
    /// </summary>
    public static bool IsEmpty(this ProductInstanceId id) => !id.IsValid;

    /// <summary>
    /// Whether the id names an instance nested (at any depth) in the given owner instance.
    /// </summary>
    public static bool IsInnerOf(this ProductInstanceId id, ProductInstanceId ownerId) =>
        id.AsUntyped().IsInnerOf(ownerId.AsUntyped());
}
