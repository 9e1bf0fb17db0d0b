/*
 * Looks up the custom families held in the repository that a command points to. The handler passes
 * the command's repository descriptor and a custom-family selector to the import helper, and
 * returns the helper's flag and list unchanged.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ModelsRepository.Connection;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.ImportToProject;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetCustomOptionsFromImportedProjectCommandHandler :
    IConcurrentRepositoryCommandHandler<ConstantList<ImportedRepositoryObjectDescription>,
        GetCustomOptionsFromProjectCommand>
{
    private readonly IConcurrentImportToProjectRepositoryHelper _importHelper;

    public ConcurrentGetCustomOptionsFromImportedProjectCommandHandler(
        IConcurrentImportToProjectRepositoryHelper importHelper)
    {
        ThrowIf.Argument.IsNull(importHelper);

        _importHelper = importHelper;
    }

    /// <summary>
    /// The helper receives the descriptor and a lambda that it runs against a read connection to
    /// that repository. The lambda's selection becomes the output list, and the helper's boolean is
    /// returned as is, with no further checks here.
    /// </summary>
    public bool TryHandle(GetCustomOptionsFromProjectCommand input,
        out ConstantList<ImportedRepositoryObjectDescription> output)
    {
        ThrowIf.Argument.IsNull(input);

        return _importHelper.TryGetObjectsFromRepository(input.RepositoryDescriptor,
            (IRepositoryReadConnection connection) => RepositoryObjectsSelector.SelectCustomFamilies(connection),
            out output);
    }
}
