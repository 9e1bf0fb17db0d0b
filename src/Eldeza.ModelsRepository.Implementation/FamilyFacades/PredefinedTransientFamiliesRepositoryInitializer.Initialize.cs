/*
 * As a common-data initializer, it reads the predefined family descriptions from the family facade
 * schema. For each one it asks the transient family id provider for an object id, then lets the
 * description create its family at that id. The two dependencies are fixed at construction, and
 * Initialize writes only through the data access it is given.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Seeds a repository with a configuration root and one transient family per predefined family
/// description.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed partial class PredefinedTransientFamiliesRepositoryInitializer : IRepositoryCommonDataInitializer
{
    /// <summary>
    /// Gives the object id each family description is created at.
    /// </summary>
    private readonly IConcurrentPredefinedTransientFamilyIdProvider _transientFamilyIdProvider;
    /// <summary>
    /// Source of the descriptions Initialize walks through.
    /// </summary>
    private readonly IConcurrentFamilyFacadeSchema _familiesSchema;

    public PredefinedTransientFamiliesRepositoryInitializer(
        IConcurrentPredefinedTransientFamilyIdProvider transientFamilyIdProvider,
        IConcurrentFamilyFacadeSchema familiesSchema)
    {
        ThrowIf.Argument.IsNull(transientFamilyIdProvider, nameof(transientFamilyIdProvider));
        ThrowIf.Argument.IsNull(familiesSchema, nameof(familiesSchema));

        _transientFamilyIdProvider = transientFamilyIdProvider;
        _familiesSchema = familiesSchema;
    }

    public void Initialize(IRepositoryConnectionDataAccess access)
    {
        ThrowIf.Argument.IsNull(access, nameof(access));

        // The configuration root is created first at a fixed id, before any family is added.
        access.NewRootObjectWithTargetId<IConfiguration>(TransientFamiliesConfigurationIdProvider.Id);
        // Families are created in the order the schema lists the descriptions; with an empty list,
        // only the configuration root is added. Every CreateFamily call gets the same access, so
        // all writes go through one connection.
        foreach (var family in _familiesSchema.PredefinedFamilyDescriptions)
            family.CreateFamily(access, _transientFamilyIdProvider.GetObjectId(family));
    }
}
