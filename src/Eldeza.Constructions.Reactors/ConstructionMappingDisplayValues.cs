/*
 * Mapping counterpart of the binding display values, without a binding source. It has three
 * states: NotMapped, Mapped with a path and id, and MappedToRemoved with no path and an empty id.
 * The shown name comes from the path when there is one and otherwise from the stored caption.
 */
using Eldeza.Constructions.Reactors.Resources;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.Reactors;

internal sealed record ConstructionMappingDisplayValues
{
    public static readonly ConstructionMappingDisplayValues NotMapped =
        new ConstructionMappingDisplayValues(
            constructionPath: null,
            Strings.NotMapped,
            ProductInstanceId.Empty);

    private readonly ConstructionPath? _constructionPath;
    private readonly string _noConstructionCaption;
    private readonly ProductInstanceId _constructionId;

    private ConstructionMappingDisplayValues(
        ConstructionPath? constructionPath,
        string noConstructionCaption,
        ProductInstanceId constructionId)
    {
        _constructionPath = constructionPath;
        _noConstructionCaption = noConstructionCaption;
        _constructionId = constructionId;
    }

    /// <summary>
    /// Mapped shows the path's Name, NotMapped shows Strings.NotMapped, and MappedToRemoved shows
    /// Strings.ConstructionRemoved.
    /// </summary>
    public string ConstructionName =>
        _constructionPath?.Name ?? _noConstructionCaption;

    public ProductInstanceId ConstructionId => _constructionId;

    public static ConstructionMappingDisplayValues Mapped(
        ConstructionPath constructionPath,
        ProductInstanceId constructionId)
    {
        Argument.IsNull(constructionPath);

        return new ConstructionMappingDisplayValues(
            constructionPath, string.Empty, constructionId);
    }

    /// <summary>
    /// Builds a new instance on each call, but record equality still makes any two of them equal.
    /// </summary>
    public static ConstructionMappingDisplayValues MappedToRemoved() =>
        new ConstructionMappingDisplayValues(
            constructionPath: null,
            Strings.ConstructionRemoved,
            ProductInstanceId.Empty);

    /// <summary>
    /// Returns false with a null owner path unless the value was made by Mapped.
    /// </summary>
    public bool TryGetConstructionOwnerPath(
        out ConstructionPath? constructionOwnerPath)
    {
        if (_constructionPath is null)
        {
            constructionOwnerPath = null;
            return false;
        }

        return _constructionPath.TryGetOwnerPath(out constructionOwnerPath);
    }
}
