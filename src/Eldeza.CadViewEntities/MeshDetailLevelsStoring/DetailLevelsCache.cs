/*
 * Caches detail-level sets per mesh in two tiers: an uncut set keyed by mesh, and a set cut by
 * non-trivial parameters keyed by mesh and parameters. TryGet only reads. Build fills the uncut
 * tier first, either loading the levels from persistent mesh storage or generating and saving
 * them, and then derives the cut tier from it. Both tiers are immutable dictionaries that are
 * replaced on each addition, so a reader always sees a complete snapshot.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.MeshDecimation;
using Eldeza.MeshDecimation.Stores;
using Eldeza.Mesh;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities.MeshDetailLevelsStoring
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    [NanoClass(
        Accessibility.Internal,
        StaticModifier.NotStatic,
        SealedModifier.NotSealed)]
    internal class DetailLevelsCache : IDetailLevelsCache
    {
        private readonly IConcurrentDetailLevelsBuilder _detailLevelsBuilder;
        private readonly IMeshDetailLevelsStorage _meshDetailLevelsStorage;
        /// <summary>
        /// Holds the uncut sets, which are also the answer for every trivial set of cutting
        /// parameters.
        /// </summary>
        private ImmutableDictionary<Mesh.Mesh, SetOfCutDetailLevels> _detailLevelsWithoutCutting = ImmutableDictionary<Mesh.Mesh, SetOfCutDetailLevels>.Empty;
        /// <summary>
        /// Keyed by the pair, so the same mesh cut in two different ways gives two entries.
        /// </summary>
        private ImmutableDictionary<(Mesh.Mesh mesh, MeshCuttingParameters), SetOfCutDetailLevels> _cutDetailLevels = ImmutableDictionary<(Mesh.Mesh mesh, MeshCuttingParameters), SetOfCutDetailLevels>.Empty;
        
        public DetailLevelsCache(
            IConcurrentDetailLevelsBuilder detailLevelsBuilder,
            IMeshDetailLevelsStorage meshDetailLevelsStorage)
        {
            Guard.ThrowIf.Argument.IsNull(meshDetailLevelsStorage);
            Guard.ThrowIf.Argument.IsNull(detailLevelsBuilder);
            _detailLevelsBuilder = detailLevelsBuilder;
            _meshDetailLevelsStorage = meshDetailLevelsStorage;
        }
        
        public bool TryGet(Mesh.Mesh mesh, MeshCuttingParameters meshCuttingParameters, [MaybeNullWhen(false)] out SetOfCutDetailLevels setOfCutDetailLevels)
        {
            Guard.ThrowIf.Argument.IsNull(meshCuttingParameters);
            Guard.ThrowIf.Argument.IsNull(mesh);
            // Trivial parameters are looked up without the parameters, so they never add entries
            // to the cut tier.
            if (!meshCuttingParameters.IsTrivial())
            {
                return _cutDetailLevels.TryGetValue((mesh, meshCuttingParameters), out setOfCutDetailLevels);
            }
            return _detailLevelsWithoutCutting.TryGetValue(mesh, out setOfCutDetailLevels);
        }

        public void Build(Mesh.Mesh mesh, MeshCuttingParameters meshCuttingParameters)
        {
            Guard.ThrowIf.Argument.IsNull(mesh);
            Guard.ThrowIf.Argument.IsNull(meshCuttingParameters);
            // The uncut set is built even for non-trivial parameters, because cut sets are derived
            // from its head meshes.
            var setOfDetailLevelsWithoutCutting = GetOrAddDetailLevelsWithoutCutting(mesh);
            if (meshCuttingParameters.IsTrivial())
            {
                return;
            }

            var tuple = (mesh, meshCuttingParameters);
            // An existing cut entry is kept, so a repeated Build for the same pair does no new
            // cutting.
            if (!_cutDetailLevels.TryGetValue(tuple, out var result))
            {
                result = setOfDetailLevelsWithoutCutting.CutHeadMeshes(meshCuttingParameters);
                _cutDetailLevels = _cutDetailLevels.Add(tuple, result);
            }
        }

        private SetOfCutDetailLevels GetOrAddDetailLevelsWithoutCutting(Mesh.Mesh mesh)
        {

            // After the first Build for a mesh, later calls reuse the in-memory set and touch
            // neither the storage nor the builder.
            if (!_detailLevelsWithoutCutting.TryGetValue(mesh, out var setOfDetailLevelsWithoutCutting))
            {
                var detailLevels = UploadFromStoreOrBuild(mesh);

                setOfDetailLevelsWithoutCutting = new SetOfCutDetailLevels(detailLevels);
                _detailLevelsWithoutCutting = _detailLevelsWithoutCutting.Add(mesh, setOfDetailLevelsWithoutCutting);
            }
            return setOfDetailLevelsWithoutCutting;
        }

        private ReadOnlyList<DetailLevel> UploadFromStoreOrBuild(Mesh.Mesh mesh)
        {
            // Generated levels are written back to storage, so a later cache instance can load
            // them instead of generating them again.
            if (!_meshDetailLevelsStorage.TryGetDetailLevels(mesh, out ConstantList<DetailLevel> cutDetailLevels))
            {
                cutDetailLevels = _detailLevelsBuilder.GenerateDetailLevels(mesh);
                _meshDetailLevelsStorage.SetDetailLevels(mesh, cutDetailLevels);
            }

            return cutDetailLevels;
        }
    }
}
