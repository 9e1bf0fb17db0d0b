/*
 * Keeps the view representations built for one product instance and publishes them as snapshots
 * that readers obtain through references. Invalidate builds a new snapshot from the given product
 * instance data: representations already in the lookup are reused by instance id, and only missing
 * ones are requested from the factory. It then rebuilds the lookup from the new snapshot and swaps
 * the snapshot in, releasing the old one. AcquireSnapshot reads the current snapshot and retries
 * until it obtains a reference. Only the snapshot field is accessed through Volatile and
 * Interlocked; the lookup is a plain dictionary used only during Invalidate.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Geometry;
using System.Collections.Generic;
using System.Threading;

namespace Eldeza.CadViewDocuments
{
    internal sealed class ViewRepresentationStorage
    {
        public ViewRepresentationStorage(IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext, IDataCacheEntry<ISpaceDwgViewData> dwgViewData, IDataCacheEntry<IProductInstanceData> productInstanceData, IConcurrentGsMarkerFactory gsMarkerFactory)
        {
            Guard.ThrowIf.Argument.IsNull(creationContext);
            Guard.ThrowIf.Argument.IsNull(productInstanceData);
            Guard.ThrowIf.Argument.IsNull(gsMarkerFactory);
            Guard.ThrowIf.Argument.IsNull(dwgViewData);
            Guard.ThrowIf.Argument.IsNull(representationFactory);

            _representationFactory = representationFactory;
            _creationContext = creationContext;
            _dwgViewData = dwgViewData;
            _productInstanceData = productInstanceData;
            _gsMarkerFactory = gsMarkerFactory;
            // Starting with an empty snapshot gives AcquireSnapshot something to return before the
            // first Invalidate.
            _snapshot = _representationSnapshotFactory.CreateEmpty();
        }

        public void Invalidate(IProductInstanceData productInstanceData)
        {
            Guard.ThrowIf.Argument.IsNull(productInstanceData);

            // Passing the storage and the data as a state tuple lets both builder lambdas be
            // static, so they capture nothing.
            var state = (this, productInstanceData);

            var newSnapshot = _representationSnapshotFactory.Create(state,
                static (state, drawableFamilies) => state.Item1.BuildDrawableFamiliesViewRepresentations(
                    state.Item2,
                    drawableFamilies),
                static (state, nestedInstances) => state.Item1.BuildNestedInstancesViewRepresentations(
                    state.Item2,
                    nestedInstances));

            // The builders run inside Create, against the previous lookup, so kept items remain
            // the same objects. Only afterwards is the lookup replaced with the new contents, and
            // the new snapshot published last.
            RebuildRepresentationLookup(newSnapshot);
            ExchangeSnapshots(newSnapshot);
        }

        public RepresentationsSnapshot.Ref AcquireSnapshot()
        {
            while (true)
            {
                // If no reference can be taken from the snapshot read here, the loop reads the
                // field again; after an exchange, that read returns the newer snapshot.
                var snapshot = Volatile.Read(ref _snapshot);

                if (snapshot.TryGetSnapshotRef(out var snapshotRef))
                    return snapshotRef;
            }
        }

        private void ExchangeSnapshots(RepresentationsSnapshot newSnapshot)
        {
            // The exchange publishes the new snapshot atomically. Release then gives up the
            // storage's own hold on the snapshot it replaced.
            var oldSnapshot = Interlocked.Exchange(ref _snapshot, newSnapshot);
            oldSnapshot.Release();
        }

        private void RebuildRepresentationLookup(RepresentationsSnapshot representationsSnapshot)
        {
            // The using declaration disposes the reference once the loop has copied every
            // representation.
            using var snapshot = representationsSnapshot.GetSnapshotRef();

            // Clear keeps the capacity reserved just before it. Ids missing from the new snapshot
            // are dropped, so their representations are not reused by the next Invalidate.
            // Dictionary.Add throws if two representations share an id.
            _allViewRepresentations.EnsureCapacity(snapshot.Count);
            _allViewRepresentations.Clear();

            foreach (var viewRepresentation in snapshot.AllRepresentations)
            {
                _allViewRepresentations.Add(viewRepresentation.Id.AsUntyped(), viewRepresentation);
            }
        }

        private void BuildDrawableFamiliesViewRepresentations(IProductInstanceData productInstanceData, List<IViewRepresentation> drawableFamilies)
        {
            var productInstanceDrawableFamiliesData = productInstanceData.DrawableFamiliesData
                .ToReadOnly();

            // The list is cleared before filling. Entries the factory declines to create are
            // skipped, so the list can be shorter than the data.
            drawableFamilies.Clear();
            drawableFamilies.EnsureCapacity(productInstanceDrawableFamiliesData.Count);

            foreach (var drawableFamilyData in productInstanceDrawableFamiliesData)
            {
                var viewRepresentation = GetRepresentation(drawableFamilyData);

                if (viewRepresentation is not null)
                    drawableFamilies.Add(viewRepresentation);
            }
        }

        private void BuildNestedInstancesViewRepresentations(IProductInstanceData productInstanceData, Dictionary<GsMarker, ProductInstanceViewRepresentation> nestedInstances)
        {
            var productInstanceNestedInstancesData = productInstanceData.NestedInstancesData
                .ToReadOnly();           

            nestedInstances.Clear();
            nestedInstances.EnsureCapacity(productInstanceNestedInstancesData.Count);

            foreach (var productInstanceData1 in productInstanceNestedInstancesData)
            {
                var viewRepresentation = GetRepresentation(productInstanceData1);                

                if (viewRepresentation is not null)
                {
                    // Every rebuild issues a new marker for each nested instance, even when the
                    // representation itself is reused.
                    var gsMarker = _gsMarkerFactory.New(); 
                    
                    // The cast throws if the representation returned for a nested instance is not
                    // a ProductInstanceViewRepresentation.
                    nestedInstances.Add(
                        gsMarker,
                        (ProductInstanceViewRepresentation)viewRepresentation);
                }
            }
        }

        private IViewRepresentation? GetRepresentation(IDataCacheEntry<IDrawableObjectData> spaceObjectDataModel)
        {
            // A hit returns the very object from the earlier snapshot, which keeps representation
            // identity stable across snapshots.
            if (_allViewRepresentations.TryGetValue(((IDataCacheEntry)spaceObjectDataModel).Id, out var existing))
                return existing;

            // The factory receives the storage's own view data and product instance entry, not the
            // data passed to Invalidate. A false result yields null, and the caller then skips
            // that item.
            if (!_representationFactory.TryCreateNestedViewRepresentation(_dwgViewData, spaceObjectDataModel, _productInstanceData,
                _creationContext, out var viewRepresentation))
            {
                return null;
            }

            return viewRepresentation;
        }

        private readonly IConcurrentRepresentationFactory _representationFactory;
        private readonly RepresentationCreationContext _creationContext;
        private readonly IDataCacheEntry<ISpaceDwgViewData> _dwgViewData;
        private readonly IDataCacheEntry<IProductInstanceData> _productInstanceData;
        private readonly IConcurrentGsMarkerFactory _gsMarkerFactory;

        /// <summary>
        /// Maps instance ids to the current representations. It is starts with capacity zero and is
        /// sized on each rebuild.
        /// </summary>
        private readonly Dictionary<InstanceId, IViewRepresentation> _allViewRepresentations = new(0);
        private readonly RepresentationsSnapshot.Factory _representationSnapshotFactory = new();

        /// <summary>
        /// Replaced only through Interlocked.Exchange and read through Volatile.Read.
        /// </summary>
        private RepresentationsSnapshot _snapshot;
    }
}
