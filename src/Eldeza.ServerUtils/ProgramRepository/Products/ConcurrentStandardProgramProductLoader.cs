/*
 * Sets up the shared loader base with the import helper and the standard read-write product
 * provider, and names its repository "StandardComponents". The attribute gives one instance per
 * project lifetime scope.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ServerUtils.ImportToProject;
using Eldeza.Utils;

using Prisarix.Common.Guard;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[System.ComponentModel.Localizable(false)]
internal sealed class ConcurrentStandardProgramProductLoader : ConcurrentProgramProductLoaderBase
{
    public ConcurrentStandardProgramProductLoader(IConcurrentImportToProjectRepositoryHelper importHelper,
        IConcurrentReadWriteStandardProductDataProvider standardProductsRepositoryDataProvider)
        : base(importHelper, standardProductsRepositoryDataProvider)
    {
        // These checks run only after the base constructor has already received both arguments,
        // because a base call always executes first.
        Guard.ThrowIf.Argument.IsNull(standardProductsRepositoryDataProvider);
        Guard.ThrowIf.Argument.IsNull(importHelper);
    }

    // Имя репозитория с компонентами с которым производится работа законченного объекта
    public override string RepositoryName => "StandardComponents";
}
