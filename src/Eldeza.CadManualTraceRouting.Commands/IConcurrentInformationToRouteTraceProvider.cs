/*
 * Declares sixteen operations, which the logging wrapper implements and forwards one for one:
 * queries, two Try-pattern getters with out parameters, synchronous setters, two setters that
 * return a CadTask, and Reset. The Get and Set pairs suggest state that one call stores and a
 * later call reads, but this interface defines no order of calls.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadPlatform.Tasks;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands;

internal interface IConcurrentInformationToRouteTraceProvider
{
    ConstantList<JointElementForJig> GetCompatibleJointElementsForPreviousTraceConnection();

    ConstantList<JointElementForJig> GetCompatibleJointElementsForConnection(ConnectionForJointElement connectionForJointElement);

    ConnectionForJointElement GetConnectionForJointElement();

    TraceConnectionPointParameters GetPreviousTraceConnectionPoint();

    TraceConnectionPointParameters GetEndTraceConnectionPoint();

    /// <summary>
    /// The bool says whether a position was produced; callers should read the out value only when
    /// it is true.
    /// </summary>
    bool TryGetEndTracePosition(out Position3D endTracePosition);

    ModelId GetTraceIdToInsert();

    /// <summary>
    /// The attribute tells nullable analysis that the description can be null whenever the method
    /// returns false.
    /// </summary>
    bool TryGetTraceToInsert([MaybeNullWhen(false)] out TraceProductDescription traceToInsertDescription);

    TraceAxisKind GetTraceAxisKind();

    /// <summary>
    /// Returns a CadTask, so callers have to observe the task to find out the outcome.
    /// </summary>
    CadTask SetPreviousTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition);

    void SetPreviousTraceConnectionPoint(TraceConnectionPointParameters traceConnectionPoint);

    CadTask SetEndTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition, Position3D alternativeConnectionPosition);

    void SetTraceIdToInsert(ProductId traceId);

    void SetTraceAxisKind(TraceAxisKind traceAxisKind);

    void SetProductFilter(IRoutedProductFilter productFilter);

    void Reset();
}
