/*
 * Collects the objects bound to one construction into a single binding group. The group keeps the
 * construction's product, its path and placement in the source, and the keep-binding flag. The
 * constructor fixes these values, AddBoundObject appends objects in call order, and Build packs
 * everything into a ConstructionBindingGroup.
 */
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.CommandHandlers;

/// <summary>
/// Buduje pojedynczą grupę związań nowej konstrukcji.
/// </summary>
internal sealed class BindingGroupBuilder
{
    private readonly ProductId _constructionProduct;
    private readonly ConstructionPath _sourceConstructionPath;
    private readonly TransformationMatrix _sourcePlacement;
    private readonly bool _keepsSourceBindingWhenNotFound;
    /// <summary>
    /// Starts with capacity zero and grows as AddBoundObject is called, keeping the order in which
    /// objects were added.
    /// </summary>
    private ConstantList<CloneSourceObject>.Builder _boundObjects = ConstantList.CreateBuilder<CloneSourceObject>(0);

    internal BindingGroupBuilder(
        ProductId constructionProduct,
        ConstructionPath sourceConstructionPath,
        TransformationMatrix sourcePlacement,
        bool keepsSourceBindingWhenNotFound)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!constructionProduct.IsEmpty(), nameof(constructionProduct));
        Guard.ThrowIf.Argument.IsNull(sourceConstructionPath);
        Guard.ThrowIf.Argument.IsNull(sourcePlacement);
        _constructionProduct = constructionProduct;
        _sourceConstructionPath = sourceConstructionPath;
        _sourcePlacement = sourcePlacement;
        _keepsSourceBindingWhenNotFound = keepsSourceBindingWhenNotFound;
    }

    internal void AddBoundObject(CloneSourceObject boundObject)
    {
        Guard.ThrowIf.Argument.IsNull(boundObject);
        _boundObjects.Add(boundObject);
    }

    /// <summary>
    /// MoveToConstant turns the collected objects into a constant list, so the group holds the
    /// objects added before this call.
    /// </summary>
    internal ConstructionBindingGroup Build() => new(
        _constructionProduct,
        _sourceConstructionPath,
        _sourcePlacement,
        _boundObjects.MoveToConstant(),
        _keepsSourceBindingWhenNotFound);
}
