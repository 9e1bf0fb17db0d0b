/*
 * Keeps the set of families belonging to each product, keyed by ModelId, on the shared
 * ConcurrentFamiliesProviderBase with IProduct as the object type. The constructor seeds the base
 * from a repository snapshot by adding every family of every product. Later instance ids are
 * collapsed to the model they belong to, so every instance of one model shares a single entry.
 */
using Eldeza.Bim;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.Pipeline.BasicBlocks;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Guard;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentAllFamiliesIdsOfProductProvider : ConcurrentFamiliesProviderBase<ModelId>, IConcurrentAllFamiliesIdsOfProductProvider
{
    public ConcurrentAllFamiliesIdsOfProductProvider(
        IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
        IDependency<IConcurrentFamilyIdProvider> familyIdDependency,
        IConcurrentRepository repository)
        : base(repoDependency, familyIdDependency, typeof(IProduct))
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(familyIdDependency, nameof(familyIdDependency));
        Guard.ThrowIf.Argument.IsNull(repoDependency, nameof(repoDependency));

        // The connection is disposed when the constructor returns, so seeding reads the repository
        // only once, here.
        using var writeConnection = repository.ReadConnection();
        foreach (IReadOnlyProduct product in writeConnection.GetProducts())
        {
            ModelId modelId = product.ProductId;
            foreach (var family in product.Families)
            {
                // Each family is stored under the product's id, together with its facade id and
                // its family id.
                AddFamily(modelId, family.FamilyDescription.FacadeId, family.Id);
            }
        }
    }

    protected override ModelId ToId(InstanceId id)
    {
        // Many instance ids map to one key. For example, two instances whose data objects share
        // ModelId M both resolve to M.
        return id.DataObjectId.ModelId;
    }
}
