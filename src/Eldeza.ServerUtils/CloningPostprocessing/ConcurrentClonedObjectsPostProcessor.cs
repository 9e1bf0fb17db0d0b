/*
 * Finishes a multi-object clone by passing the clone of each clone source through the space object
 * adapter. For each source that the clone map actually cloned, the clone is first added to the
 * destination product or view. It is then transformed, but only if that source carried a
 * transformation. Finally it is modified against the destination product. Sources without a clone
 * pair are skipped entirely.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Cloning;
using Eldeza.ServerUtils.CloningAdapters;

namespace Eldeza.ServerUtils.CloningPostprocessing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentClonedObjectsPostProcessor : IConcurrentClonedObjectsPostProcessor
{
    private readonly IConcurrentClonedSpaceObjectAdapter _spaceObjectAdapter;

    public ConcurrentClonedObjectsPostProcessor(IConcurrentClonedSpaceObjectAdapter spaceObjectAdapter)
    {
        Guard.ThrowIf.Argument.IsNull(spaceObjectAdapter);
        _spaceObjectAdapter = spaceObjectAdapter;
    }

    public void PostProcess(CloningMultipleObjectsData cloningData, ICloneMap cloneMap, ICloningRepositoryAccess connection)
    {
        Guard.ThrowIf.Argument.IsNull(cloneMap);
        Guard.ThrowIf.Argument.IsNull(connection);

        // Declared outside the loop and reused as the out target of TryGetClonePair on every
        // iteration.
        ClonePair clonePair = default;

        foreach (var (objectToClone, transformBy) in cloningData.CloneSources)
        {
            if (!cloneMap.TryGetClonePair(objectToClone, out clonePair))
            {
                // A source missing from the clone map gets none of the three adapter calls.
                continue;
            }

            _spaceObjectAdapter.AddClonedObjectToModel(
                clonedObject: clonePair.ClonedObject,
                destinationProduct: cloningData.DestinationProduct,
                destinationView: cloningData.ViewsCloningContext.DestinationView);

            // A null transformation skips only the transform step; the add and modify steps still
            // run for that clone.
            if (transformBy != null)
            {
                _spaceObjectAdapter.TransformClonedObject(
                    readAccess: connection.ReadAccess,
                    cloneMap: cloneMap,
                    clonePair: clonePair,
                    transformBy: transformBy);
            }

            _spaceObjectAdapter.ModifyClonedObject(clonePair.ClonedObject, cloningData.DestinationProduct);
        }
    }
}
