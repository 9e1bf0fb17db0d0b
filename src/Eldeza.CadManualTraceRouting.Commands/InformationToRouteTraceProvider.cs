/*
 * Keeps the state of one trace insertion, namely the previous and end connection points, the end
 * position, the trace product to insert and its axis kind, and derives from it the joint elements
 * that fit the previous connection. Setters that change the previous connection, the axis kind,
 * the trace id or the allowed set rebuild the cached compatible list, those touching the
 * connection or axis kind after first updating the end position. Allowed joint elements come from
 * the catalog, filtered and then sorted by priority and name. Connection points come from an
 * asynchronous provider and trace descriptions from the traces catalog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Eldeza.CadCommands;
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadManualTraceRouting.Commands.Resources;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadTraceRouting.Common;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry.Axes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using NaturalSort.Extension;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Extensions;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class InformationToRouteTraceProvider : IInformationToRouteTraceProvider
    {
        /// <summary>
        /// Natural, case-insensitive ordering, so with equal priority a product named "Fitting 2"
        /// sorts before "Fitting 10"; it is used only as the tie breaker in
        /// GetAllowedJointElementInfosInPriorityOrder.
        /// </summary>
        private static readonly NaturalSortComparer ProductNameComparer = new(StringComparison.OrdinalIgnoreCase);
        
        private readonly IConcurrentTraceConnectionPointProvider _connectionPointProvider;
        private readonly TracesCatalog _tracesCatalog;
        private readonly JointElementsCatalog _jointElementsCatalog;

        /// <summary>
        /// Starts with every catalog entry allowed and equal priority, and is replaced only by
        /// UpdateAllowedJointElements.
        /// </summary>
        private ConstantList<JointElementInfo> _allowedJointElementInfosInPriorityOrder;

        private TraceConnectionPointParameters? _previousTraceConnection;
        private TraceConnectionPointParameters? _endTraceConnection;
        private Position3D? _endTracePosition;
        /// <summary>
        /// Cached result for the previous connection, rebuilt by UpdateCompatibleJointElements and
        /// cleared to empty by Reset; the getter returns it without recomputing.
        /// </summary>
        private ConstantList<JointElementForJig> _compatibleJointElementsInPriorityOrderForPreviousTraceConnection = ConstantList<JointElementForJig>.Empty;
        private ProductId? _traceToInsertId;
        private TraceAxisKind _traceAxisKind;

        public InformationToRouteTraceProvider(TracesCatalog tracesCatalog, JointElementsCatalog jointElementsCatalog,
            IConcurrentTraceConnectionPointProvider connectionPointProvider)
        {
            Guard.ThrowIf.Argument.IsNull(tracesCatalog, nameof(tracesCatalog));
            Guard.ThrowIf.Argument.IsNull(jointElementsCatalog, nameof(jointElementsCatalog));
            Guard.ThrowIf.Argument.IsNull(connectionPointProvider, nameof(connectionPointProvider));
            
            _connectionPointProvider = connectionPointProvider;
            _jointElementsCatalog = jointElementsCatalog;
            _tracesCatalog = tracesCatalog;
            // Computed eagerly so GetCompatibleJointElementsInPriorityOrder works before any
            // filter is supplied.
            _allowedJointElementInfosInPriorityOrder = GetAllowedJointElementInfosInPriorityOrder(RoutedProductFilter.AnyProductAllowed, JointElementProductsByProfileRulePriorityComparer.AllProductsEqual);
        }

        public ConstantList<JointElementForJig> GetCompatibleJointElementsInPriorityOrderForPreviousTraceConnection()
        {
            return _compatibleJointElementsInPriorityOrderForPreviousTraceConnection;
        }

        public ConstantList<JointElementForJig> GetCompatibleJointElementsInPriorityOrder(ConnectionForJointElement connectionForJointElement)
        {
            Guard.ThrowIf.Argument.IsNull(connectionForJointElement, nameof(connectionForJointElement));

            // The HasValue check must come first, because TryGetTraceToInsert throws through its
            // guard when no trace id is set; without it, a call made before SetTraceIdToInsert
            // would fail instead of returning an empty list.
            if (!_traceToInsertId.HasValue || !TryGetTraceToInsert(out var traceToInsert))
                return ConstantList<JointElementForJig>.Empty;
            
            var jointElementsForJigBuilder = ConstantList.CreateBuilder<JointElementForJig>(0);
            foreach (var jointElementInfo in _allowedJointElementInfosInPriorityOrder)
            {
                // The outer loop keeps the priority order of the allowed infos; within one info,
                // elements and their variations keep their list order.
                AddCompatibleJointElements(ref jointElementsForJigBuilder, jointElementInfo.JointElements.ToReadOnly(), connectionForJointElement, traceToInsert);
            }

            return jointElementsForJigBuilder.MoveToConstant();
        }

        public ConnectionForJointElement? GetConnectionForJointElement()
        {
            return _previousTraceConnection?.ConnectionForJointElement;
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
            // When no end position is known, the out value is the default position and the result
            // is false.
            endTracePosition = _endTracePosition.GetValueOrDefault();
            return _endTracePosition.HasValue;
        }

        public ModelId GetTraceIdToInsert()
        {
            // Throws when no trace id has been set yet, so SetTraceIdToInsert must be called
            // first.
            Guard.ThrowIf.Field.IsNull(_traceToInsertId, nameof(_traceToInsertId));
            
            return _traceToInsertId.Value.ModelId;
        }

        public bool TryGetTraceToInsert([MaybeNullWhen(false)] out TraceProductDescription traceToInsertDescription)
        {
            Guard.ThrowIf.Field.IsNull(_traceToInsertId, nameof(_traceToInsertId));
            return _tracesCatalog.TryGetTraceDescription(_traceToInsertId.Value, out traceToInsertDescription);
        }

        public TraceAxisKind GetTraceAxisKind()
        {
            return _traceAxisKind;
        }

        /// <summary>
        /// The clicked position is stored first as a fallback. UpdateEndTracePosition then replaces
        /// it with the axis position when a joint connection exists, and the compatible list is
        /// rebuilt from that result, so the order of these calls matters.
        /// </summary>
        public async CadTask SetPreviousTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition)
        {
            _previousTraceConnection = await GetTraceConnectionPointAsync(instanceId, connectionPosition);
            _endTracePosition = connectionPosition;
            UpdateEndTracePosition();
            UpdateCompatibleJointElements();
        }

        /// <summary>
        /// Only the structure axis needs an axis position on the connection; the other axis kinds can
        /// always be resolved.
        /// </summary>
        private bool CanDetermineEndTracePosition()
        {
            return _traceAxisKind != TraceAxisKind.ByStructureAxis ||
                   _previousTraceConnection is
                   {
                       ConnectionForJointElement: { AxisPosition: not null }
                   };
        }

        public async CadTask SetEndTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition, Position3D alternativeConnectionPosition)
        {
            // Only the end connection changes; unlike the previous-connection setters, this does
            // not recompute the end position or the compatible joint elements.
            _endTraceConnection = await GetTraceConnectionPointAsync(instanceId, connectionPosition, alternativeConnectionPosition);
        }

        public void SetPreviousTraceConnectionPoint(TraceConnectionPointParameters traceConnectionPoint)
        {
            Guard.ThrowIf.Argument.IsNull(traceConnectionPoint, nameof(traceConnectionPoint));
            
            _previousTraceConnection = traceConnectionPoint;
            UpdateEndTracePosition();
            UpdateCompatibleJointElements();
        }

        public void SetTraceIdToInsert(ProductId traceId)
        {
            // Setting the same id again returns early and skips a rebuild of the compatible list.
            if (_traceToInsertId is { } productId && productId.Equals(traceId))
                return;
        
            _traceToInsertId = traceId;
            UpdateCompatibleJointElements();
        }
        
        public void SetTraceAxisKind(TraceAxisKind traceAxisKind)
        {
            // Changing the axis kind can change both the end position, for example to null for a
            // structure axis without an axis position, and the axial variations. Both are
            // therefore recomputed, in that order.
            _traceAxisKind = traceAxisKind;
            UpdateEndTracePosition();
            UpdateCompatibleJointElements();
        }

        public void UpdateAllowedJointElements(IRoutedProductFilter productFilter,
            JointElementProductsByProfileRulePriorityComparer productsByPriorityComparer)
        {
            Guard.ThrowIf.Argument.IsNull(productFilter, nameof(productFilter));
            Guard.ThrowIf.Argument.IsNull(productsByPriorityComparer, nameof(productsByPriorityComparer));

            // The compatible list is rebuilt at once so it reflects the new filter and priorities.
            _allowedJointElementInfosInPriorityOrder = GetAllowedJointElementInfosInPriorityOrder(productFilter, productsByPriorityComparer);
            
            UpdateCompatibleJointElements();
        }

        public void Reset()
        {
            // Only per-route connection state is cleared; the trace id, axis kind and allowed
            // joint elements survive, so a following route reuses them.
            _previousTraceConnection = default;
            _endTraceConnection = default;
            _endTracePosition = default;
            _compatibleJointElementsInPriorityOrderForPreviousTraceConnection = ConstantList<JointElementForJig>.Empty;
        }

        private CadTask<TraceConnectionPointParameters> GetTraceConnectionPointAsync(ProductInstanceId? instanceId, Position3D connectionPosition, Position3D? alternativeConnectionPosition = null)
        {
            // Without an instance id, no provider call is made and the task completes with a null
            // connection. For the previous connection, this makes GetConnectionForJointElement
            // return null and leaves the compatible list empty.
            return instanceId.HasValue
                ? _connectionPointProvider.TryGetTraceConnectionPointAsync(instanceId.Value, connectionPosition, alternativeConnectionPosition)
                : CadTask.FromResult<TraceConnectionPointParameters>(null!);
        }
        
        private void UpdateEndTracePosition()
        {
            if (_previousTraceConnection?.ConnectionForJointElement is null)
                return; // _endTracePosition shall not be reset

            // When the structure axis has no axis position, the end position becomes null, which also
            // blocks any fittings.
            _endTracePosition = CanDetermineEndTracePosition() ?
                _previousTraceConnection.ConnectionForJointElement.GetTraceAxisPosition(_traceAxisKind) :
                default(Position3D?);
        }

        private void UpdateCompatibleJointElements()
        {
            var connectionForJointElement = _previousTraceConnection?.ConnectionForJointElement;
            
            // Both a joint connection and a resolved end position are required; otherwise the list
            // is empty.
            _compatibleJointElementsInPriorityOrderForPreviousTraceConnection = connectionForJointElement is not null && _endTracePosition is not null 
                ? GetCompatibleJointElementsInPriorityOrder(connectionForJointElement) 
                : ConstantList<JointElementForJig>.Empty;
        }

        private ConstantList<JointElementInfo> GetAllowedJointElementInfosInPriorityOrder(
            IRoutedProductFilter productFilter,
            JointElementProductsByProfileRulePriorityComparer productsByPriorityComparer)
        {
            var allowedJointElementInfos = new List<JointElementInfo>();
            // Entries whose product id the filter rejects are dropped before sorting.
            foreach ((var productId, var jointElementInfo) in _jointElementsCatalog.JointElementInfos)
            {
                if (productFilter.IsProductAllowed(productId))
                {
                    allowedJointElementInfos.Add(jointElementInfo);
                }
            }
            // The list is sorted descending by the priority comparer on the product id, so the
            // entry the comparer ranks highest comes first; equal priorities are ordered by
            // natural product name.
            return allowedJointElementInfos
                .OrderByDescending(jointElementInfo => jointElementInfo.JointElementProduct.Id, productsByPriorityComparer)
                .ThenBy(jointElementInfo => jointElementInfo.ProductName, ProductNameComparer)
                .ToConstantList();
        }

        private void AddCompatibleJointElements(ref ConstantList<JointElementForJig>.Builder builder,
            ReadOnlyList<JointElement> jointElements, ConnectionForJointElement connectionForJointElement,
            TraceProductDescription traceToInsert)
        {
            foreach (var jointElement in jointElements)
            {
                // A joint element that cannot be fitted to this trace, connection and axis kind is
                // skipped; otherwise each of its axial variations becomes one jig entry.
                if (AxialJointElementHelper.TryCreateJointElementAxialVariationsForTrace(jointElement, traceToInsert, connectionForJointElement, _traceAxisKind, out var axialJointElements))
                {
                    builder.AddRange(axialJointElements.Select(element => JointElementForJig.CreateJointElement(element, connectionForJointElement, traceToInsert, _traceAxisKind)));
                }
            }
        }
    }
}
