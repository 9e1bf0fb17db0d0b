/*
 * Keeps the state for placing one trace by hand and works out which joint elements may attach to
 * the last connection. The setters record the previous connection point, the trace to insert, the
 * axis kind or a product filter. Each of them then recomputes the end position and the compatible
 * joint element list under one lock, so the cached list always comes from one consistent set of
 * inputs. Connection points are resolved asynchronously through the connection point provider
 * before the lock is taken. Compatible elements come from the joint element catalog, narrowed by
 * the product filter and expanded into axial variations for the selected trace description.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadTraceRouting.Common;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry.Axes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands;

/// <summary>
/// Monitor locks are reentrant, and the private update helpers rely on that when they call back
/// into the locked public lookup for compatible elements.
/// </summary>
[InstancePerRequest(typeof (IProjectLifetimeTag))]
internal sealed class ConcurrentInformationToRouteTraceProvider : IConcurrentInformationToRouteTraceProvider
{
    private readonly IConcurrentTraceConnectionPointProvider _connectionPointProvider;
    private readonly TracesCatalog _tracesCatalog;
    private readonly JointElementsCatalog _jointElementsCatalog;
    /// <summary>
    /// Guards the fields that are recomputed together; several plain getters and the end connection
    /// setter read or write without taking it.
    /// </summary>
    private readonly object _syncRoot = new object();

    private TraceConnectionPointParameters? _previousTraceConnection;
    private TraceConnectionPointParameters? _endTraceConnection;
    /// <summary>
    /// Holds either the raw clicked position or the axis position taken from the previous
    /// connection; it is null when the endpoint axis has no axis position.
    /// </summary>
    private Position3D? _endTracePosition;
    /// <summary>
    /// Cached result of the last recompute, returned unchanged by
    /// GetCompatibleJointElementsForPreviousTraceConnection; it stays empty until a joint element
    /// connection and an end position both exist.
    /// </summary>
    private ConstantList<JointElementForJig> _compatibleJointElements = ConstantList<JointElementForJig>.Empty;
    private ProductId? _traceToInsertId;
    private TraceAxisKind _traceAxisKind;
    /// <summary>
    /// Lets every product through until SetProductFilter replaces it.
    /// </summary>
    private IRoutedProductFilter _productFilter = RoutedProductFilter.AnyProductAllowed;

    public ConcurrentInformationToRouteTraceProvider(TracesCatalog tracesCatalog,
        JointElementsCatalog jointElementsCatalog, IConcurrentTraceConnectionPointProvider connectionPointProvider)
    {
        Guard.ThrowIf.Argument.IsNull(tracesCatalog);
        Guard.ThrowIf.Argument.IsNull(jointElementsCatalog);
        Guard.ThrowIf.Argument.IsNull(connectionPointProvider);

        _connectionPointProvider = connectionPointProvider;
        _jointElementsCatalog = jointElementsCatalog;
        _tracesCatalog = tracesCatalog;
    }

    #region IConcurrentInformationToRouteTraceProvider

    public ConstantList<JointElementForJig> GetCompatibleJointElementsForPreviousTraceConnection()
    {
        lock (_syncRoot)
            return _compatibleJointElements;
    }

    public ConstantList<JointElementForJig> GetCompatibleJointElementsForConnection(
        ConnectionForJointElement connectionForJointElement)
    {
        Guard.ThrowIf.Argument.IsNull(connectionForJointElement);

        lock (_syncRoot)
        {
            // The HasValue check runs first, so TryGetTraceToInsert's field guard is never reached
            // without an id; a missing catalog description also yields an empty list.
            if (!_traceToInsertId.HasValue || !TryGetTraceToInsert(out var traceToInsert))
                return ConstantList<JointElementForJig>.Empty;

            var builder = ConstantList.CreateBuilder<JointElementForJig>(0);
            // An entry contributes only if its product id passes the current filter; a rejected
            // product adds nothing.
            foreach (var (productId, info) in _jointElementsCatalog.JointElementInfos)
            {
                if (_productFilter.IsProductAllowed(productId))
                    AddCompatibleJointElements(ref builder, info.JointElements.ToReadOnly(), connectionForJointElement,
                        traceToInsert);
            }

            return builder.MoveToConstant();
        }
    }

    public ConnectionForJointElement? GetConnectionForJointElement()
    {
        // The field is read once into a local, so the null check and the dereference see the same
        // reference even without the lock.
        var previousTraceConnection = _previousTraceConnection;
        if (previousTraceConnection == null)
            return null;
        var connectionForJointElement = previousTraceConnection.ConnectionForJointElement;
        return connectionForJointElement;
    }

    public TraceConnectionPointParameters? GetPreviousTraceConnectionPoint()
    {
        return _previousTraceConnection;
    }

    public TraceConnectionPointParameters? GetEndTraceConnectionPoint()
    {
        return _endTraceConnection;
    }

    public bool TryGetEndTracePosition(out Position3D endTracePosition)
    {
        lock (_syncRoot)
        {
            // With no position set, the out value is the default Position3D, so callers must check
            // the return value.
            endTracePosition = _endTracePosition.GetValueOrDefault();
            return _endTracePosition.HasValue;
        }
    }

    public ModelId GetTraceIdToInsert()
    {
        // Requires SetTraceIdToInsert to have been called first; there is no fallback id.
        Guard.ThrowIf.Field.IsNull(_traceToInsertId);
        return _traceToInsertId.Value.ModelId;
    }

    public bool TryGetTraceToInsert(
        [MaybeNullWhen(false)] out TraceProductDescription traceToInsertDescription)
    {
        Guard.ThrowIf.Field.IsNull(_traceToInsertId);
        return _tracesCatalog.TryGetTraceDescription(_traceToInsertId.Value, out traceToInsertDescription);
    }

    public TraceAxisKind GetTraceAxisKind()
    {
        return _traceAxisKind;
    }

    public async CadTask SetPreviousTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition)
    {
        // The lookup is awaited before locking because a lock cannot span an await; a null
        // instance id skips the provider and gives a null connection.
        var traceConnection = await GetTraceConnectionPointAsync(instanceId, connectionPosition);
        lock (_syncRoot)
        {
            // The clicked point is stored first as a fallback. UpdateEndTracePosition replaces it
            // only when the connection carries joint element data, so a free click keeps this
            // point while the compatible list becomes empty.
            _endTracePosition = connectionPosition;
            _previousTraceConnection = traceConnection;
            UpdateEndTracePosition();
            UpdateCompatibleJointElements();
        }
    }

    public void SetPreviousTraceConnectionPoint(TraceConnectionPointParameters traceConnectionPoint)
    {
        Guard.ThrowIf.Argument.IsNull(traceConnectionPoint);

        lock (_syncRoot)
        {
            // Unlike the async overload, this one does not reset the end position, so a connection
            // without joint element data keeps the earlier end position.
            _previousTraceConnection = traceConnectionPoint;
            UpdateEndTracePosition();

            UpdateCompatibleJointElements();
        }
    }

    public async CadTask SetEndTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition,
        Position3D alternativeConnectionPosition)
    {
        // The result is stored outside the lock and does not trigger any recompute.
        _endTraceConnection =
            await GetTraceConnectionPointAsync(instanceId, connectionPosition, alternativeConnectionPosition);
    }

    public void SetTraceIdToInsert(ProductId traceId)
    {
        lock (_syncRoot)
        {
            // The same id returns early and keeps the cached list. On the first call there is no
            // id yet, so the null-conditional gives null, ?? turns it into false, and the id is
            // set.
            if (_traceToInsertId?.Equals(traceId) ?? false)
                return;

            _traceToInsertId = traceId;
            UpdateCompatibleJointElements();
        }
    }

    public void SetTraceAxisKind(TraceAxisKind traceAxisKind)
    {
        lock (_syncRoot)
        {
            // The end position is updated before the list because the list is built only when an
            // end position exists.
            _traceAxisKind = traceAxisKind;
            UpdateEndTracePosition();
            UpdateCompatibleJointElements();
        }
    }

    public void SetProductFilter(IRoutedProductFilter productFilter)
    {
        Guard.ThrowIf.Argument.IsNull(productFilter);
        lock (_syncRoot)
        {
            _productFilter = productFilter;
            UpdateCompatibleJointElements();
        }
    }

    public void Reset()
    {
        lock (_syncRoot)
        {
            // The trace id, axis kind and filter survive a reset; only the per-route points and
            // the derived list are cleared.
            _previousTraceConnection = null;
            _endTraceConnection = null;
            _endTracePosition = null;
            _compatibleJointElements = ConstantList<JointElementForJig>.Empty;
        }
    }

    #endregion

    private bool CanDetermineEndTracePosition()
    {
        // Every axis kind except EndpointAxis can be resolved. EndpointAxis needs the connection
        // to report an axis position, so a connection whose AxisPosition is null gives false.
        if (_traceAxisKind != TraceAxisKind.EndpointAxis)
            return true;
        return _previousTraceConnection?.ConnectionForJointElement is { AxisPosition: not null };
    }

    private CadTask<TraceConnectionPointParameters?> GetTraceConnectionPointAsync(ProductInstanceId? instanceId,
        Position3D connectionPosition, Position3D? alternativeConnectionPosition = null)
    {
        // Returns an already completed task with a null result, so the provider is never asked
        // about a missing instance.
        if (instanceId == null)
            return CadTask.FromResult<TraceConnectionPointParameters?>(null);
        return _connectionPointProvider.TryGetTraceConnectionPointAsync(instanceId.Value, connectionPosition,
            alternativeConnectionPosition);
    }

    private void UpdateEndTracePosition()
    {
        // Without joint element data there is nothing to derive from, so the current end position
        // is left unchanged.
        if (_previousTraceConnection?.ConnectionForJointElement == null)
            return;
        if (!CanDetermineEndTracePosition())
        {
            _endTracePosition = null;
            return;
        }

        _endTracePosition =
            _previousTraceConnection.ConnectionForJointElement.GetTraceAxisPosition(_traceAxisKind);
    }

    private void UpdateCompatibleJointElements()
    {
        var connectionForJointElement = _previousTraceConnection?.ConnectionForJointElement;
        // Needs both a joint element connection and an end position; the call re-enters the lock
        // already held by the caller.
        _compatibleJointElements = connectionForJointElement != null && _endTracePosition != null
            ? GetCompatibleJointElementsForConnection(connectionForJointElement)
            : ConstantList<JointElementForJig>.Empty;
    }

    private void AddCompatibleJointElements(ref ConstantList<JointElementForJig>.Builder builder,
        ReadOnlyList<JointElement> jointElements, ConnectionForJointElement connectionForJointElement,
        TraceProductDescription traceToInsert)
    {
        foreach (var element in jointElements)
        {
            // Elements with no axial variation for this trace, connection and axis kind are
            // skipped, and each variation that exists becomes its own jig entry.
            if (!AxialJointElementHelper.TryCreateJointElementAxialVariationsForTrace(element, traceToInsert,
                    connectionForJointElement, _traceAxisKind, out var axialVariations))
                continue;

            builder.AddRange(axialVariations.Select(
                element => JointElementForJig.CreateJointElement(element, connectionForJointElement, traceToInsert,
                    _traceAxisKind)));
        }
    }
}
