/*
 * Sets up the loader base for the "TemplateComponents" repository, passing the import helper and
 * the template read-write provider. The attribute gives one instance per project lifetime scope.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ServerUtils.ImportToProject;
using Eldeza.Utils;

using Prisarix.Common.Guard;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTemplateProgramProductLoader : ConcurrentProgramProductLoaderBase
{
    public ConcurrentTemplateProgramProductLoader(IConcurrentImportToProjectRepositoryHelper importHelper,
        IConcurrentReadWriteTemplateProductDataProvider templateProductDataProvider)
        : base(importHelper, templateProductDataProvider)
    {
        // Like the other loaders, these checks follow the base constructor call, which has already
        // received both arguments.
        Guard.ThrowIf.Argument.IsNull(templateProductDataProvider);
        Guard.ThrowIf.Argument.IsNull(importHelper);
    }

    // Имя репозитория с компонентами с которым производится работа шаблона
    public override string RepositoryName => "TemplateComponents";
}
