/*
 * Descent visitors that build up state as a traversal goes down through nested constructions.
 * PlacementDescentVisitor multiplies its start matrix by each visited construction's space graphic
 * transformation. PlacementAndPathDescentVisitor wraps it and also builds a ConstructionPath from
 * the visited instance names, starting the path at the first visit. GetPlacement reads that
 * transformation and throws when the instance has no ISpaceGraphicModel facade.
 */
using System;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions;

internal struct PlacementAndPathDescentVisitor : IConstructionDescentVisitor
{
    /// <summary>
    /// This field is not readonly, so Visit updates the nested struct in place; each copy of the
    /// outer visitor carries its own state.
    /// </summary>
    private PlacementDescentVisitor _placement;

    internal PlacementAndPathDescentVisitor(TransformationMatrix startPlacement)
    {
        ThrowIf.Argument.IsNull(startPlacement);
        _placement = new PlacementDescentVisitor(startPlacement);
        Path = null;
    }

    public TransformationMatrix Placement => _placement.Placement;

    public ConstructionPath? Path { get; private set; }

    public void Visit(IReadOnlyProductInstance construction)
    {
        ThrowIf.Argument.IsNull(construction);
        _placement.Visit(construction);
        string constructionName = construction.GetProductInstanceName();
        // The first visit creates the root path and later visits append. Example: visiting site,
        // building and level gives a root of site with building and then level appended.
        Path = Path is null
            ? ConstructionPath.CreateRoot(constructionName)
            : Path.Append(constructionName);
    }
}

internal struct PlacementDescentVisitor : IConstructionDescentVisitor
{
    internal PlacementDescentVisitor(TransformationMatrix startPlacement)
    {
        ThrowIf.Argument.IsNull(startPlacement);
        Placement = startPlacement;
    }

    public TransformationMatrix Placement { get; private set; }

    public void Visit(IReadOnlyProductInstance construction)
    {
        ThrowIf.Argument.IsNull(construction);
        // Each transformation is multiplied on the right, so visiting A then B yields start * A *
        // B.
        Placement *= construction.GetPlacement();
    }
}

internal static class PlacementExtensions
{
    internal static TransformationMatrix GetPlacement(this IReadOnlyProductInstance instance)
    {
        ThrowIf.Argument.IsNull(instance);
        if (!instance.TryGetPredefinedFacade<ISpaceGraphicModel>(out ISpaceGraphicModel? spaceModel))
            throw new InvalidOperationException("Space graphic model is not found on the construction insertion");
        return spaceModel.Transformation;
    }
}
