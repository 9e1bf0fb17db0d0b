/*
 * Reads the products held in the repository named by a project-import command. TryHandle passes
 * the import helper that command's repository descriptor and a selector that picks products with
 * the help of the category hierarchy provider, and returns the helper's result and output list
 * unchanged.
 */
namespace Eldeza.Editor.Basic.Reactors
{
    namespace ProjectImport
    {
        [Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(global::Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
        internal sealed class ConcurrentGetComponentsFromImportedProjectCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.Editor.Basic.Events.ProjectImport.ImportedRepositoryObjectDescription>, global::Eldeza.Editor.Basic.Events.ProjectImport.GetComponentsFromImportedProjectCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
        {
            public ConcurrentGetComponentsFromImportedProjectCommandHandler(global::Eldeza.ServerUtils.ImportToProject.IConcurrentImportToProjectRepositoryHelper importHelper, global::Eldeza.ProductCategorization.Data.IConcurrentProductCategoryHierarchyProvider categoryHierarchyProvider)
            {
                global::Guard.ThrowIf.Argument.IsNull(importHelper, nameof(importHelper));
                global::Guard.ThrowIf.Argument.IsNull(categoryHierarchyProvider, nameof(categoryHierarchyProvider));

                _importHelper = importHelper;
                _categoryHierarchyProvider = categoryHierarchyProvider;
            }
            private readonly global::Eldeza.ServerUtils.ImportToProject.IConcurrentImportToProjectRepositoryHelper _importHelper;
            private readonly global::Eldeza.ProductCategorization.Data.IConcurrentProductCategoryHierarchyProvider _categoryHierarchyProvider;

            public bool TryHandle(global::Eldeza.Editor.Basic.Events.ProjectImport.GetComponentsFromImportedProjectCommand input, out global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.Editor.Basic.Events.ProjectImport.ImportedRepositoryObjectDescription> output)

            {
                // A null command throws here rather than failing on the descriptor read in the
                // next line.
                global::Guard.ThrowIf.Argument.IsNull(input, nameof(input));
                // The selector runs on a connection the helper provides for the source repository;
                // both the boolean and the list come straight from the helper, so on false the
                // output is whatever the helper assigned.
                return _importHelper.TryGetObjectsFromRepository(input.RepositoryDescriptor, connection => RepositoryObjectsSelector.SelectProducts(connection, _categoryHierarchyProvider), out output);
            }
        }
    }
}
