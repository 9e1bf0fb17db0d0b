using System.Diagnostics.CodeAnalysis;
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands;

/// <summary>
/// The state of one manual routing: the connection routed from and the one routed to, the trace to insert
/// and its axis kind, and the joint elements that fit, in priority order. Written from
/// <see cref="InformationToRouteTraceProvider"/> and its committed call logger; no file of the first
/// commit holds it.
/// </summary>
internal interface IInformationToRouteTraceProvider
{
    /// <summary>
    /// The joint elements that fit the connection routed from, kept from the last change; empty while
    /// that connection or the end position is unknown.
    /// </summary>
    ConstantList<JointElementForJig> GetCompatibleJointElementsInPriorityOrderForPreviousTraceConnection();

    ConstantList<JointElementForJig> GetCompatibleJointElementsInPriorityOrder(ConnectionForJointElement connectionForJointElement);

    ConnectionForJointElement? GetConnectionForJointElement();

    TraceConnectionPointParameters? GetPreviousTraceConnectionPoint();

    TraceConnectionPointParameters? GetEndTraceConnectionPoint();

    /// <summary>
    /// False when there is no end position; the out value is then to be ignored.
    /// </summary>
    bool TryGetEndTracePosition(out Position3D endTracePosition);

    /// <summary>
    /// Throws while no trace to insert is set.
    /// </summary>
    ModelId GetTraceIdToInsert();

    bool TryGetTraceToInsert([MaybeNullWhen(false)] out TraceProductDescription traceToInsertDescription);

    TraceAxisKind GetTraceAxisKind();

    /// <summary>
    /// The connection of <paramref name="instanceId"/> at the position becomes the one routed from; no
    /// instance, no connection.
    /// </summary>
    CadTask SetPreviousTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition);

    void SetPreviousTraceConnectionPoint(TraceConnectionPointParameters traceConnectionPoint);

    CadTask SetEndTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition, Position3D alternativeConnectionPosition);

    void SetTraceIdToInsert(ProductId traceId);

    void SetTraceAxisKind(TraceAxisKind traceAxisKind);

    /// <summary>
    /// The joint elements the filter allows, ordered by the comparer, become those offered.
    /// </summary>
    void UpdateAllowedJointElements(IRoutedProductFilter productFilter, JointElementProductsByProfileRulePriorityComparer productsByPriorityComparer);

    /// <summary>
    /// Clears the connections and positions; the trace, axis kind and allowed joint elements stay.
    /// </summary>
    void Reset();
}
