/*
 * Holds a mesh's detail levels as precision ranges sorted by PrecisionRangeComparer, each paired
 * by index with a mesh cut result. TryGetMeshes finds the level for a requested range by binary
 * search. CutHeadMeshes makes a new set with the same ranges and cut head meshes.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Eldeza.MeshDecimation;
using Eldeza.Mesh;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities.MeshDetailLevelsStoring
{
    public sealed class SetOfCutDetailLevels
    {
        public static SetOfCutDetailLevels Empty { get; } = new(Array.Empty<DetailLevel>());
        private readonly ImmutableArray<MeshCutResult> _meshes;

        private SetOfCutDetailLevels(
            ImmutableArray<PrecisionRange> precisionRanges,
            ImmutableArray<MeshCutResult> meshes)
        {
            PrecisionRanges = precisionRanges;
            _meshes = meshes;
        }
        
        internal SetOfCutDetailLevels(ReadOnlyList<DetailLevel> detailLevels)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(detailLevels.IsValid);
            var precisionRangesBuilder = ImmutableArray.CreateBuilder<PrecisionRange>(detailLevels.Count);
            // MoveToImmutable requires the count to equal the capacity. This holds because exactly
            // one item is added for each detail level.
            var meshesBuilder = ImmutableArray.CreateBuilder<MeshCutResult>(detailLevels.Count);
            // Sorting here keeps the order that BinarySearch relies on. Each uncut level is
            // wrapped together with its mesh and Mesh.Empty.
            var orderedEnumerable = detailLevels.AsEnumerable().OrderBy(l => l.PrecisionRange, PrecisionRangeComparer.Instance);
            foreach (var detailLevel in orderedEnumerable)
            {
                precisionRangesBuilder.Add(detailLevel.PrecisionRange);
                meshesBuilder.Add(new MeshCutResult(detailLevel.Mesh, Mesh.Mesh.Empty));
            }

            PrecisionRanges = precisionRangesBuilder.MoveToImmutable();
            _meshes = meshesBuilder.MoveToImmutable();
        }

        public SetOfCutDetailLevels(
            MeshCutResult meshCutResult,
            PrecisionRange precisionRange)
        {

            PrecisionRanges = ImmutableArray.Create(precisionRange);
            _meshes = ImmutableArray.Create(meshCutResult);
        }

        public ImmutableArray<PrecisionRange> PrecisionRanges { get; }

        public bool TryGetMeshes(PrecisionRange range, out MeshCutResult meshes)
        {
            // On a miss, BinarySearch returns the complement of the insertion index. For example,
            // with ranges [A, B, C] and a range ordered between A and B, ~index is 1, so B's
            // meshes are returned. Past the last range, as with an empty set, nothing is found.
            var index = PrecisionRanges.BinarySearch(range, comparer: PrecisionRangeComparer.Instance);
            if (index < 0)
            {
                index = ~index;
            }

            if (index >= PrecisionRanges.Length)
            {
                meshes = default;
                return false;
            }

            meshes = _meshes[index];
            return true;
        }

        internal SetOfCutDetailLevels CutHeadMeshes(MeshCuttingParameters cuttingParameters)
        {
            Guard.ThrowIf.Argument.IsNull(cuttingParameters);
            // Each result stays at the same index, so the shared ranges still line up with the cut
            // meshes.
            var cutMeshes = _meshes
                .Select(m => m.HeadMesh.Cut(cuttingParameters))
                .ToImmutableArray();
            return new SetOfCutDetailLevels(
                PrecisionRanges,
                cutMeshes);
        }
    }
}
