/*
 * Turns one candidate sequence of joint elements into a complete automatic trace route.
 * TryBuildRoute first picks, for each attachment connection of the sequence, the straight-element
 * product whose begin connection point matches it, and collects the directions of the connections
 * that got one. It then asks the injected lengths finder for lengths along those directions that
 * cover the remaining displacement. The route is assembled only when lengths are found, either
 * with straight and joint elements or with joints alone when no lengths came back. Before
 * assembly, the number of selected products is checked against the number of lengths.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Diagnostics.CodeAnalysis;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentAutomaticTraceRouteBuilder : IConcurrentAutomaticTraceRouteBuilder
{
    /// <summary>
    /// Solves for straight-element lengths, given their directions and the displacement still to
    /// cover.
    /// </summary>
    private readonly IConcurrentStraightElementLengthsFinder _straightElementLengthsFinder;
    /// <summary>
    /// Catalog of straight-element products, taken from the route trace info and used to look up a
    /// product's geometry by id.
    /// </summary>
    private readonly TracesCatalog _tracesCatalog;

    public ConcurrentAutomaticTraceRouteBuilder(IConcurrentStraightElementLengthsFinder straightElementLengthsFinder, RouteTraceInfo routeTraceInfo)
    {
        Guard.ThrowIf.Argument.IsNull(straightElementLengthsFinder);
        Guard.ThrowIf.Argument.IsNull(routeTraceInfo);
        
        _straightElementLengthsFinder = straightElementLengthsFinder;
        _tracesCatalog = routeTraceInfo.TraceProductsInfo.TracesCatalog;
    }

    public Boolean TryBuildRoute(AutomaticTraceRouteTerminalConnections terminalConnections, in JointElementsSequence jointElementsSequence,
        ConstantDictionary<IConnectionPoint, ProductId> availableStraightElementProducts, [NotNullWhen(true)] out AutomaticTraceRoute? traceRoute)
    {
        Guard.ThrowIf.Argument.IsNull(terminalConnections);
        // The dictionary is a struct, so an uninitialized default value is rejected here rather
        // than failing later on lookup.
        Guard.ThrowIf.Argument.IsStructNotInitialized(availableStraightElementProducts.IsValid);

        var productsSelectionResult = SelectStraightElementProducts(terminalConnections, in jointElementsSequence, availableStraightElementProducts);
        var remainingDisplacementForAllElements = ComputeRemainingDisplacement(in terminalConnections, in jointElementsSequence);

        // If no lengths are found, the whole sequence is unusable, so the out route stays null and
        // false is returned.
        if (_straightElementLengthsFinder.TryFind(productsSelectionResult.DirectionsForAvailableElements,
            in remainingDisplacementForAllElements, out var lengthsForAvailableStraightElements))
        {
            traceRoute = BuildRoute(terminalConnections, in jointElementsSequence, productsSelectionResult.StraightElementProductIds, lengthsForAvailableStraightElements);
            return true;
        }
                
        traceRoute = null;
        return false;
    }

    private static StraightElementProductsSelectionResult SelectStraightElementProducts(AutomaticTraceRouteTerminalConnections terminalConnections,
        in JointElementsSequence jointElementsSequence, ConstantDictionary<IConnectionPoint, ProductId> availableStraightElementProducts)
    {
        var attachmentConnections = jointElementsSequence.AttachmentConnections;

        // One slot per attachment connection, so indices line up with the sequence's connections.
        // A slot stays null when its connection is skipped or has no matching product.
        var result = new ProductId?[attachmentConnections.Count];
        var beginConnectionsIndex = 0;
        var endConnectionsIndex = attachmentConnections.Count;

        // Т.к. первый и последний элемент, является геометрическим продолжением трассы,
        // то трассы начинающиея с врезки, использовать первый элемент (из списка даваемого ядром) не следует.
        if (terminalConnections.StartConnection.IsTransverseIncutPoint())
        {
            beginConnectionsIndex = 1;
        }

        // Т.к. первый и последний элемент, является геометрическим продолжением трассы,
        // то трассы оканчивающиеся врезкой, использовать последний элемент (из списка даваемого ядром) не следует.
        if (terminalConnections.EndConnection.IsTransverseIncutPoint())
        {
            endConnectionsIndex = attachmentConnections.Count - 1;
        }

        var availableDirectionsBuilder = ConstantList.CreateBuilder<Vector3>();

        // Example: with four attachment connections and transverse incuts at both ends, only
        // indices 1 and 2 are examined, and slots 0 and 3 stay null.
        for (var connectionIndex = beginConnectionsIndex; connectionIndex < endConnectionsIndex; connectionIndex++)
        {
            var attachmentConnection = attachmentConnections[connectionIndex];

            // Lookup uses the dictionary's own comparer, so a connection point matches a product
            // by the key equality chosen when the dictionary was built.
            if (availableStraightElementProducts.TryGetValue(attachmentConnection.ConnectionPoint, out var productId))
            {
                result[connectionIndex] = productId;
                // A direction is added only for a matched connection, so this list holds exactly
                // as many entries as there are non-null product ids.
                availableDirectionsBuilder.Add(attachmentConnection.NormalizedDirection);
            }
        }

        return new StraightElementProductsSelectionResult(result, availableDirectionsBuilder.MoveToConstant());
    }

    private AutomaticTraceRoute BuildRoute(AutomaticTraceRouteTerminalConnections terminalConnections, in JointElementsSequence jointElementsSequence,
        ReadOnlyList<ProductId?> straightElementProductIds, StraightElementLengths lengthsForAvailableStraightElements)
    {
        // Throws if the finder returned a different number of lengths than there are selected
        // products.
        ValidateStraightElementLengthsCount(lengthsForAvailableStraightElements, straightElementProductIds);

        // Given the count check above, an empty length list is possible only when no connection
        // got a product, and then the route is built from joints alone.
        if (!lengthsForAvailableStraightElements.IsEmpty)
        {
            return BuildRouteWithStraightAndJointElements(terminalConnections, in jointElementsSequence, straightElementProductIds, lengthsForAvailableStraightElements);
        }

        return BuildRouteWithOnlyJointElements(terminalConnections, in jointElementsSequence);
    }

    private static AutomaticTraceRoute BuildRouteWithOnlyJointElements(AutomaticTraceRouteTerminalConnections terminalConnections,
        in JointElementsSequence jointElementsSequence)
    {
        var routeElementsBuilder = ConstantList.CreateBuilder<AutomaticTraceElement>(jointElementsSequence.Count);
        // The chain starts at the route's start connection point, and each element is then placed
        // where the previous one ended.
        ConnectionPointParameters previousEndConnection = terminalConnections.StartConnection.ConnectionPoint;

        foreach (var jointElement in jointElementsSequence.AlignedJointElements)
        {
            // override the connection position to account for potential approximation errors
            var transformedJointElement = jointElement.ChangePositionForStartFacingConnection(previousEndConnection.Position);
            routeElementsBuilder.Add(new AutomaticTraceElement(transformedJointElement.TypedJointElement));
            // Carries this element's end connection forward as the anchor for the next element.
            previousEndConnection = transformedJointElement.EndFacingConnection;
        }

        return new AutomaticTraceRoute(routeElementsBuilder.MoveToConstant(), terminalConnections);
    }

    private Boolean TryCreateStraightElement(in ConnectionPointParameters beginConnection, ProductId productId, Double lengthValue,
        [NotNullWhen(true)] out StraightElement? straightElement)
    {
        // Returns false, with no element, when the length value can't form a Length or the product
        // id isn't in the catalog.
        if (!Length.TryCreate(Meter.FromMeter(lengthValue), out var elementLength)
            || !_tracesCatalog.TryGetTraceDescription(productId, out var elementDescription))
        {
            straightElement = null;
            return false;
        }

        var originalBeginConnection = elementDescription.Geometry.BeginConnectionPoint;
        // Rotation is needed only when the catalog's begin connection matches the requested one
        // with its sides swapped but not as is. A direct match leaves the connection unchanged.
        var shouldRotateElement = originalBeginConnection.SwappedSideEquals(beginConnection) && !originalBeginConnection.SideEquals(beginConnection);
        var updatedBeginConnection = shouldRotateElement ? RotateAroundNormalOnHalfPi(in beginConnection) : beginConnection;

        straightElement = new StraightElement(productId, updatedBeginConnection, elementLength);
        return true;
    }

    private static void ValidateStraightElementLengthsCount(StraightElementLengths elementLengths, ReadOnlyList<ProductId?> elementProductIds)
    {
        // Counts the selected products, that is, the non-null slots filled by
        // SelectStraightElementProducts.
        var availableElementsCount = 0;

        foreach (var possibleElementProductId in elementProductIds)
        {
            if (possibleElementProductId != null)
            {
                availableElementsCount += 1;
            }
        }

        Guard.ThrowIf.Precondition.Failed(elementLengths.Count == availableElementsCount, "elementLengths.Count == availableElementsCount");
    }

    private static ConnectionPointParameters RotateAroundNormalOnHalfPi(in ConnectionPointParameters connectionPoint)
    {
        var connectionDirection = connectionPoint.Direction;
        // Rotates the connection's coordinate system by Angle.HalfPi about its direction and keeps
        // its profile, width, height and alignment slot count.
        return new ConnectionPointParameters(connectionPoint.Matrix.RotateCoordinateSystem(ref connectionDirection, Angle.HalfPi),
            connectionPoint.Profile, connectionPoint.Width, connectionPoint.Height, connectionPoint.AlignmentSlotCount);
    }

    /// <summary>
    /// Explicit interface implementation that forwards to the public TryBuildRoute.
    /// </summary>
    Boolean IConcurrentAutomaticTraceRouteBuilder.TryBuildRoute(AutomaticTraceRouteTerminalConnections terminalConnections, in JointElementsSequence jointElementsSequence,
        ConstantDictionary<IConnectionPoint, ProductId> availableStraightElementProducts, [NotNullWhen(true)] out AutomaticTraceRoute? traceRoute)
        => TryBuildRoute(terminalConnections, in jointElementsSequence, availableStraightElementProducts, out traceRoute);
}
