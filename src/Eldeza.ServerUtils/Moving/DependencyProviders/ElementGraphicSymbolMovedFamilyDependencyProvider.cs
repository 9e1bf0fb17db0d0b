/*
 * Supplies move dependencies for element graphic symbol families, inherited from the graphic
 * symbol base. The bound instance and its dependencies are found by the inherited logic, which
 * uses the symbol's HiddenObjectId. Only the additional parameters change here. If the symbol
 * resizes to fit by matching connection points, and its hidden object resolves to a product
 * instance with a usable pair of connection points, the initial owner matrix is the transformation
 * at the centre of those points. In every other case the base result is used, which is the bound
 * instance's own transformation. One instance is created per request in the project lifetime
 * scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelRepository.CommonFamilyHelpers;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Moving.DependencyProviders;

#pragma warning disable IDE0011 // Add braces - False positive.

/// <summary>
/// Поставщик зависимостей перемещаемого объекта для семейства
/// <see cref="IElementGraphicSymbol"/> и подобных.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ElementGraphicSymbolMovedFamilyDependencyProvider
    : GraphicSymbolMovedFamilyDependencyProvider<IElementGraphicSymbol>
{
    /// <summary>
    /// The same provider is passed to the base; it is kept here to read the hidden instance's
    /// transformation.
    /// </summary>
    private readonly IConcurrentProductInstanceTransformationProvider _instanceTransformationProvider;
    /// <summary>
    /// Computes the transformation at the centre between two connection points.
    /// </summary>
    private readonly IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider _concurrentGraphicSymbolTransformationProvider;
    /// <summary>
    /// Returns the connection points of an instance, with their positions, in the order the centre
    /// computation expects.
    /// </summary>
    private readonly IConcurrentOrderedConnectionPointsProvider _orderedConnectionPointsProvider;

    /// <summary>
    /// Создание поставщика.
    /// </summary>
    public ElementGraphicSymbolMovedFamilyDependencyProvider(
        IConcurrentProductInstanceTransformationProvider instanceTransformationProvider,
        IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider concurrentGraphicSymbolTransformationProvider,
        IConcurrentOrderedConnectionPointsProvider orderedConnectionPointsProvider)
        : base(instanceTransformationProvider)
    {
Guard.ThrowIf.Argument.IsNull(orderedConnectionPointsProvider);
Guard.ThrowIf.Argument.IsNull(concurrentGraphicSymbolTransformationProvider);
Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider);

        _instanceTransformationProvider = instanceTransformationProvider;
        _concurrentGraphicSymbolTransformationProvider = concurrentGraphicSymbolTransformationProvider;
        _orderedConnectionPointsProvider = orderedConnectionPointsProvider;
    }

    #region Переопределяемые методы класса GraphicSymbolMovedFamilyDependencyProvider<IElementGraphicSymbol>.

    /// <summary>
    /// Возвращает дополнительные параметры перемещаемого объекта.
    /// </summary>
    protected override MovedObjectAdditionalParameters GetMovedObjectAdditionalParameters(
        IRepositoryReadAccess connection,
        IElementGraphicSymbol facade,
        ProductInstanceId boundProductInstanceId)
    {
// Both arguments are required; a null throws here, before any repository access.
Guard.ThrowIf.Argument.IsNull(facade);
Guard.ThrowIf.Argument.IsNull(connection);

        // The centre transformation is used only when resize-to-fit is on and the mode is
        // MatchConnectionPoints. Any other symbol keeps the base result.
        if (facade == null
            || facade.ResizeToFit is false
            || facade.ResizeMode != GraphicSymbolResizeMode.MatchConnectionPoints)
        {
            return base.GetMovedObjectAdditionalParameters(connection, facade, boundProductInstanceId);
        }

        // If the hidden object is not a product instance in this connection, there are no
        // connection points to use, so the base result is returned.
        if (connection.TryGetProductInstance(facade.HiddenObjectId, out var boundInstance) is false)
        {
            return base.GetMovedObjectAdditionalParameters(connection, facade, boundProductInstanceId);
        }

        var orderedConnectionPointsProvider = _orderedConnectionPointsProvider;
        // The transformation is converted to its struct form so it can be passed by in-reference
        // to the connection-points lookup.
        var instanceTransformation = (TransformationMatrixStruct)_instanceTransformationProvider.GetProductInstanceTransformation(connection, facade.HiddenObjectId);
        // Both tries must succeed: the instance must yield its two connection points with
        // positions, and a centre transformation must be computable from them. The first out value
        // is not needed and is discarded.
        if (orderedConnectionPointsProvider.TryGetOnlyTwoConnectionPointsOfProductInstance(boundInstance, in instanceTransformation, out var connectionPointsWithPositions) &&
            _concurrentGraphicSymbolTransformationProvider.TryGetConnectionPointsCenterTransformation(
                connectionPointsWithPositions,
                out _,
                out var connectionPointsCenterTransform))
        {
            // The centre transformation, not the instance transformation, becomes the initial
            // owner matrix.
            return new MovedObjectAdditionalParameters(connectionPointsCenterTransform);
        }

        // Reached when either try fails, so a symbol without a suitable pair of points moves like
        // any other graphic symbol.
        return base.GetMovedObjectAdditionalParameters(connection, facade, boundProductInstanceId);
    }

    #endregion // Переопределяемые методы класса GraphicSymbolMovedFamilyDependencyProvider<IElementGraphicSymbol>.
}
