/*
 * Sets up the loader base for the "TableViewProfiles" repository. It receives the import helper
 * and an IConcurrentReadWriteStandardProductDataProvider, the same provider interface the
 * standard-components loader is given.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ServerUtils.ImportToProject;
using Eldeza.Utils;

using Prisarix.Common.Guard;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewProfilesProductLoader : ConcurrentProgramProductLoaderBase
{
    public ConcurrentTableViewProfilesProductLoader(IConcurrentImportToProjectRepositoryHelper importHelper,
        IConcurrentReadWriteStandardProductDataProvider templateProductDataProvider) :
        base(importHelper, templateProductDataProvider)
    {
        // Despite its parameter name, the provider checked here is the standard read-write
        // provider, and the base constructor has already received it.
        Guard.ThrowIf.Argument.IsNull(templateProductDataProvider);
        Guard.ThrowIf.Argument.IsNull(importHelper);
    }

    // Имя репозитория с компонентами с которым производится работа законченного объекта
    public override string RepositoryName => "TableViewProfiles";
}
