/*
 * Contract for fitting joint elements between an inserted trace and a connection point. Each
 * method follows the Try pattern, returning a bool for success and a nullable out value. One
 * method works with repository write access and produces a single inserted joint element. The
 * other only reads and produces a list of axial joint elements.
 */
using System.Collections.Generic;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

public interface IConcurrentJointElementToTraceInserter
{
    /// <summary>
    /// Receives write access and an optional set of model ids for joint elements; on success it
    /// gives back one inserted element, otherwise the out value may be null.
    /// </summary>
    bool TryConnectTraceToConnectionPoint(
        IProduct workProduct,
        IProductView workView,
        TraceConnectionPointParameters victimTraceConnectionPointParameters,
        InsertedTraceWithUnappliedParameters insertedTraceParameters,
        TraceAxisKind traceAxisKind,
        Position3D insertedTraceAxisPosition,
        RepositoryWriteAccess writeAccess,
        bool canRotateInsertedTrace,
        HashSet<ModelId>? usedJointElements,
        out InsertedAxialJointElement? insertedJointElement);

    /// <summary>
    /// Uses only read access; the two flags fix the trace orientation and allow joint elements
    /// longer than the inserted trace.
    /// </summary>
    bool TryGetJointElementsForTraceToConnectionPoint(
        IRepositoryReadAccess readAccess,
        TraceConnectionPointParameters victimTraceConnectionPointParameters,
        IReadOnlyProductInstance insertedTrace,
        TraceAxisKind traceAxisKind,
        Position3D insertedTraceAxisPosition,
        bool fixedTraceOrientation,
        bool canJointElementLongerThanInsertedTrace,
        out IReadOnlyList<AxialJointElement>? insertedJointElements);
}
