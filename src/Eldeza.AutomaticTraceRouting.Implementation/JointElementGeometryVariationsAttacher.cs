/*
 * Attaches joint elements to a routing node and yields one new ConnectionPointNode for each usable
 * placement rotation. Variations for each side are computed lazily from the joint element list.
 * They are grouped by the attachment point's geometry, so a node is matched by a single dictionary
 * lookup using the same geometric comparer. Each variation's rotations are turned a quarter turn
 * when the node's point matches the attachment point only with sides swapped.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal sealed class JointElementGeometryVariationsAttacher
{
    /// <summary>
    /// Each side's lookup is built on first use and then reused, so a side that is never queried
    /// costs nothing.
    /// </summary>
    private readonly Lazy<ConstantDictionary<IConnectionPoint, ConstantList<JointElementGeometryVariations>>>
        _variationsByAttachmentConnectionForToSide;
    private readonly Lazy<ConstantDictionary<IConnectionPoint, ConstantList<JointElementGeometryVariations>>>
        _variationsByAttachmentConnectionForFromSide;

    public JointElementGeometryVariationsAttacher(ConstantList<TypedJointElement> jointElements)
    {
        // Rejects a default, uninitialized list before the lambdas below capture it.
        Guard.ThrowIf.Argument.IsStructNotInitialized(jointElements.IsValid);

        // Both lazies read the same captured list and differ only in which factory turns an
        // element into variations.
        _variationsByAttachmentConnectionForToSide = new Lazy<ConstantDictionary<IConnectionPoint,
            ConstantList<JointElementGeometryVariations>>>(() => GroupVariationsByAttachmentConnectionGeometricParameters
            (jointElements, joint => JointElementGeometryVariations.CreateForToSide(joint)));
        _variationsByAttachmentConnectionForFromSide = new Lazy<ConstantDictionary<IConnectionPoint,
            ConstantList<JointElementGeometryVariations>>>(() => GroupVariationsByAttachmentConnectionGeometricParameters
            (jointElements, joint => JointElementGeometryVariations.CreateForFromSide(joint)));
    }

    /// <summary>
    /// Attach is an iterator, so this check runs immediately when the method is called, before any
    /// enumeration.
    /// </summary>
    public IEnumerable<ConnectionPointNode> AttachViaToSide(ConnectionPointNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        return Attach(node, JointElementAttachmentSide.To, _variationsByAttachmentConnectionForToSide.Value);
    }

    public IEnumerable<ConnectionPointNode> AttachViaFromSide(ConnectionPointNode node,
        Predicate<JointElement>? additionalVerification = null)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        return Attach(node, JointElementAttachmentSide.From, _variationsByAttachmentConnectionForFromSide.Value,
            additionalVerification);
    }

    private static IEnumerable<ConnectionPointNode> Attach(ConnectionPointNode node,
        JointElementAttachmentSide attachmentSide, ConstantDictionary<IConnectionPoint,
            ConstantList<JointElementGeometryVariations>> variationsByAttachmentConnection,
        Predicate<JointElement>? additionalVerification = null)
    {
        // A node whose point geometry matches no attachment point yields an empty sequence.
        if (!variationsByAttachmentConnection.TryGetValue(node.ConnectionPoint, out var jointElementVariations))
            yield break;

        foreach (var geometryVariations in jointElementVariations)
        {
            var typedJointElement = geometryVariations.TypedJointElement;
            // A null predicate filters nothing. An element is skipped only when the predicate
            // returns false.
            if (additionalVerification?.Invoke(typedJointElement.JointElement) is false)
                continue;

            var placementVariationsToUse = AlignPlacementVariationsIfNecessary(node, in geometryVariations);
            // Each placement quaternion becomes its own node. For example, two matching elements
            // with four variations each give eight nodes.
            foreach (var placementQuaternion in placementVariationsToUse)
            {
                yield return new ConnectionPointNode(geometryVariations.ResultingConnectionPoint, node, typedJointElement,
                    in placementQuaternion, attachmentSide);
            }
        }
    }

    /// <summary>
    /// The comparer groups joint elements whose attachment points are geometrically equal under one
    /// key. Inside each group, lists keep the input order.
    /// </summary>
    private static ConstantDictionary<IConnectionPoint, ConstantList<JointElementGeometryVariations>>
        GroupVariationsByAttachmentConnectionGeometricParameters(ConstantList<TypedJointElement> jointElements,
            Func<TypedJointElement, JointElementGeometryVariations> variationsProvider)
    {
        var equalityComparer = ConnectionPointGeometryEqualityComparer.Instance;
        var dictionary = new Dictionary<IConnectionPoint, ConstantList<JointElementGeometryVariations>.Builder>
            (equalityComparer);
        foreach (var jointElement in jointElements)
        {
            var variations = variationsProvider(jointElement);
            // A builder is created only on the first occurrence of a key. Later matching elements
            // are appended to it.
            dictionary.GetOrAdd(variations.AttachmentConnectionPoint, () => ConstantList.CreateBuilder<JointElementGeometryVariations>(0))
                .Add(variations);
        }

        // Freezes each builder and passes the same comparer again, so later lookups use geometric
        // equality and not reference equality.
        return dictionary.ToConstantDictionary(pair => pair.Key, pair => pair.Value.MoveToConstant(), equalityComparer);
    }

    private static ConstantList<UnitQuaternion> AlignPlacementVariationsIfNecessary(ConnectionPointNode node,
        in JointElementGeometryVariations geometryVariations)
    {
        var nextConnection = node.ConnectionPoint;
        var resultingConnection = geometryVariations.AttachmentConnectionPoint;
        // A quarter turn is applied only when the points match with sides swapped but not
        // directly. A direct match uses the stored variations unchanged.
        return resultingConnection.SwappedSideEquals(nextConnection) && !resultingConnection.SideEquals(nextConnection)
            ? geometryVariations.RotatePlacementVariationsOnHalfPi() : geometryVariations.PlacementVariations;
    }
}
