/*
 * Product loader for the repository named "2DViewTemplates". Loading and product selection come
 * from ConcurrentProgramProductLoaderBase, and the template provider is handed to the base as the
 * product provider.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ServerUtils.ImportToProject;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgViewTemplatesProductLoader : ConcurrentProgramProductLoaderBase
{
    public ConcurrentDwgViewTemplatesProductLoader(IConcurrentImportToProjectRepositoryHelper importHelper, IConcurrentReadWriteStandardProductDataProvider templateProductDataProvider) 
        : base(importHelper, templateProductDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(templateProductDataProvider);
        Guard.ThrowIf.Argument.IsNull(importHelper);
    }

    /// <summary>
    /// This name is matched, ignoring case, against *.repository file names without their extension
    /// when repositories are mapped.
    /// </summary>
    public override string RepositoryName => "2DViewTemplates";
}
