/*
 * Immutable snapshot of a drawing's layers that holds two lookups, one from layer id to visibility
 * state and one from layer name to id. It is filled through the nested Builder and frozen by
 * Build. A default instance is not valid, so the cache and the controller check IsValid through
 * guards before using one.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadViewEntities.Layers;

/// <summary>
/// Value object representing layer information containing all the data needed for drawing representations.
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
public readonly partial struct LayersDataForRepresentationsDrawing
{
    private readonly ConstantDictionary<ObjectId, LayerVisibilityState> _layerVisibilityStates;
    private readonly ConstantDictionary<string, ObjectId> _layerByName;

    private LayersDataForRepresentationsDrawing(ConstantDictionary<ObjectId, LayerVisibilityState> layerVisibilityStates, ConstantDictionary<string, ObjectId> layerByName)
    {
        _layerVisibilityStates = layerVisibilityStates;
        _layerByName = layerByName;
    }

    /// <summary>
    /// Empty holds no layers, but unlike a default instance its dictionaries are set.
    /// </summary>
    public static readonly LayersDataForRepresentationsDrawing Empty =
        new(ConstantDictionary<ObjectId, LayerVisibilityState>.Empty, ConstantDictionary<string, ObjectId>.Empty);

    public struct Builder
    {
        private ConstantDictionary<ObjectId, LayerVisibilityState>.Builder _layerVisibilityStates;
        private ConstantDictionary<string, ObjectId>.Builder _layerByName;

        // ReSharper disable once ConvertToPrimaryConstructor
        public Builder(int initialCapacity)
        {
            _layerVisibilityStates = ConstantDictionary.CreateBuilder<ObjectId, LayerVisibilityState>(initialCapacity);
            _layerByName = ConstantDictionary.CreateBuilder<string, ObjectId>(initialCapacity);
        }

        public void Add(ObjectId layerId, string layerName, LayerVisibilityState layerVisibilityState)
        {
            Guard.ThrowIf.Argument.IsNull(layerName);

            // Duplicates are decided by the name map: if the name is already present, the whole
            // entry is skipped, so the first id added for a name wins along with its visibility.
            // For example, adding ("A", id1) and then ("A", id2) keeps only id1.
            if (_layerByName.TryAdd(layerName, layerId))
                _layerVisibilityStates.Add(layerId, layerVisibilityState);
        }

        /// <summary>
        /// Build freezes both builders into the new snapshot.
        /// </summary>
        public LayersDataForRepresentationsDrawing Build() =>
            new(_layerVisibilityStates.MoveToConstant(), _layerByName.MoveToConstant());
    }
}
