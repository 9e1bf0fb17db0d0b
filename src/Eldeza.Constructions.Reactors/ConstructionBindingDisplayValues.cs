/*
 * Carries the display values for a construction binding in one of three states: not bound, bound
 * to an existing construction path, or bound to a construction that has been removed. The
 * constructor is private, so instances come only from the shared NotBound value and the Bound and
 * BoundToRemoved factories. The shown name comes from the path when there is one and otherwise
 * from a caption fixed at creation. The owner-path lookup is passed on to the path. Record
 * equality compares the private fields too, so NotBound and a removed binding differ through their
 * captions and sources.
 */
using Eldeza.Constructions.Reactors.Resources;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.Reactors;

internal sealed record ConstructionBindingDisplayValues
{
    /// <summary>
    /// Shared instance for the unbound state, with an empty binding source and
    /// ProductInstanceId.Empty as its id.
    /// </summary>
    public static readonly ConstructionBindingDisplayValues NotBound =
        new ConstructionBindingDisplayValues(
            constructionPath: null,
            Strings.NotBound,
            string.Empty,
            ProductInstanceId.Empty);

    private readonly ConstructionPath? _constructionPath;
    /// <summary>
    /// Read only while there is no path, so Bound stores an empty string here.
    /// </summary>
    private readonly string _noConstructionCaption;
    private readonly string _bindingSource;
    private readonly ProductInstanceId _constructionId;

    private ConstructionBindingDisplayValues(
        ConstructionPath? constructionPath,
        string noConstructionCaption,
        string bindingSource,
        ProductInstanceId constructionId)
    {
        _constructionPath = constructionPath;
        _noConstructionCaption = noConstructionCaption;
        _bindingSource = bindingSource;
        _constructionId = constructionId;
    }

    /// <summary>
    /// A Bound value shows its path's Name, while BoundToRemoved shows the
    /// Strings.ConstructionRemoved text.
    /// </summary>
    public string ConstructionName =>
        _constructionPath?.Name ?? _noConstructionCaption;

    public string BindingSource => _bindingSource;

    public ProductInstanceId ConstructionId => _constructionId;

    public static ConstructionBindingDisplayValues Bound(
        ConstructionPath constructionPath,
        string bindingSource,
        ProductInstanceId constructionId)
    {
        Argument.IsNull(constructionPath);
        Argument.IsNull(bindingSource);

        return new ConstructionBindingDisplayValues(
            constructionPath, string.Empty, bindingSource, constructionId);
    }

    public static ConstructionBindingDisplayValues BoundToRemoved(
        string bindingSource)
    {
        Argument.IsNull(bindingSource);

        return new ConstructionBindingDisplayValues(
            constructionPath: null,
            Strings.ConstructionRemoved,
            bindingSource,
            ProductInstanceId.Empty);
    }

    /// <summary>
    /// Returns false with a null owner path for NotBound and removed bindings; otherwise the result
    /// comes from the path's own TryGetOwnerPath.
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
