/*
 * Builds one drawing data result for each route, in input order, reading products through a single
 * read connection. For each element of a route, its product is looked up and the element is passed
 * to the straight or joint creator. The first problem in a route ends that route with a Fail
 * result carrying a message, and the remaining routes are still processed. A route with no
 * problems becomes a Success that wraps its element entries, in element order.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.AutomaticTraceRouting.BasicData;
using Eldeza.ModelsRepository;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.AutomaticTraceRouting.DataBuilding;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAutomaticTraceDrawingDataBuilder
    : IConcurrentAutomaticTraceDrawingDataBuilder
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentJointElementDrawingDataCreator _jointElementDrawingDataCreator;
    private readonly IConcurrentStraightElementDrawingDataCreator _straightElementDrawingDataCreator;

    public ConcurrentAutomaticTraceDrawingDataBuilder(IConcurrentRepository repository,
        IConcurrentJointElementDrawingDataCreator jointElementDrawingDataCreator,
        IConcurrentStraightElementDrawingDataCreator straightElementDrawingDataCreator)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(jointElementDrawingDataCreator);
        Guard.ThrowIf.Argument.IsNull(straightElementDrawingDataCreator);

        _repository = repository;

        _jointElementDrawingDataCreator = jointElementDrawingDataCreator;
        _straightElementDrawingDataCreator = straightElementDrawingDataCreator;
    }

    public ConstantList<AutomaticTraceDrawingDataBuildResult> BuildDrawingData(
        ConstantList<AutomaticTraceRoute> traceRoutes)
    {
        // A default-constructed list struct is rejected before any connection is opened.
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceRoutes.IsValid, nameof(traceRoutes));

        using IRepositoryReadConnection readConnection = _repository.ReadConnection(true);

        // The capacity equals the route count because exactly one result is added per route.
        ConstantList<AutomaticTraceDrawingDataBuildResult>.Builder resultsBuilder =
            ConstantList.CreateBuilder<AutomaticTraceDrawingDataBuildResult>(traceRoutes.Count);

        foreach (AutomaticTraceRoute traceRoute in traceRoutes)
        {
            // Route-level failures come back as Fail results rather than exceptions, so a bad
            // route does not stop the routes after it.
            resultsBuilder.Add(BuildDrawingData(readConnection, traceRoute));
        }

        return resultsBuilder.MoveToConstant();
    }

    /// <summary>
    /// Stops at the first failing element and discards the entries already built. For example, if
    /// the second of three elements has an unknown product, the result is
    /// Fail(CannotAccessComponent) and the third element is never read.
    /// </summary>
    private AutomaticTraceDrawingDataBuildResult BuildDrawingData(IRepositoryReadAccess readAccess,
        AutomaticTraceRoute traceRoute)
    {
        ConstantList<IDataCacheEntry<IDrawableObjectData>>.Builder traceElementsDrawingDataBuilder =
            ConstantList.CreateBuilder<IDataCacheEntry<IDrawableObjectData>>(traceRoute.Elements.Count);

        foreach (AutomaticTraceElement traceElement in traceRoute.Elements)
        {
            if (!readAccess.TryGetProduct(traceElement.ProductId, out IReadOnlyProduct? product))
            {
                return AutomaticTraceDrawingDataBuildResult.Fail(Resources.Strings.CannotAccessComponent);
            }

            // When this returns false, the error is non-null per the NotNullWhen contract and
            // becomes the route's failure message.
            if (!TryBuildElementEntry(readAccess, traceElement, product, out IDataCacheEntry<IDrawableObjectData>? itemEntry, out string? error))
            {
                return AutomaticTraceDrawingDataBuildResult.Fail(error);
            }

            traceElementsDrawingDataBuilder.Add(itemEntry);
        }

        ConstantList<IDataCacheEntry<IDrawableObjectData>> traceElementsDrawingData =
            traceElementsDrawingDataBuilder.MoveToConstant();

        AutomaticTraceDrawingData data =
            new AutomaticTraceDrawingData(traceElementsDrawingData);

        return AutomaticTraceDrawingDataBuildResult.Success(data);
    }

    private bool TryBuildElementEntry(IRepositoryReadAccess readAccess,
        in AutomaticTraceElement traceElement,
        IReadOnlyProduct product,
        [NotNullWhen(true)] out IDataCacheEntry<IDrawableObjectData>? entry,
        [NotNullWhen(false)] out string? error)
    {
        // The straight form is checked first. A straight element is drawn from its begin
        // connection point's matrix and its length, and its creator can refuse the product.
        if (traceElement.TryGetStraightElement(out StraightElement straightElement))
        {
            return _straightElementDrawingDataCreator.TryCreate(readAccess, product,
                straightElement.BeginConnectionPoint.Matrix, straightElement.Length, out entry, out error);
        }

        if (traceElement.TryGetJointElement(out TypedJointElement jointElement))
        {
            // The joint creator returns an entry directly with no failure path, so a joint element
            // whose product was found always succeeds.
            entry = _jointElementDrawingDataCreator.Create(readAccess, product,
                jointElement.JointElement.Transformation);

            error = null;
            return true;
        }

        // An element that is neither straight nor joint fails the whole route with
        // InvalidTraceElement.
        entry = null;
        error = Resources.Strings.InvalidTraceElement;
        return false;
    }
}
