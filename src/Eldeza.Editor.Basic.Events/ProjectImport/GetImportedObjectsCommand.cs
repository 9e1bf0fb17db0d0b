/*
 * Base class for commands whose result is a constant list of imported repository object
 * descriptions. It checks and stores the external repository to read from. It leaves only the
 * display name to each concrete command.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.ProjectImport;

public abstract class GetImportedObjectsCommand :
    IRepositoryCommand<ConstantList<ImportedRepositoryObjectDescription>>
{
    protected GetImportedObjectsCommand(ExternalReadAccessRepositoryDescriptor repositoryDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor, nameof(repositoryDescriptor));
        RepositoryDescriptor = repositoryDescriptor;
    }

    /// <summary>
    /// Subclasses return a value taken from the localized string resources.
    /// </summary>
    public abstract string Name { get; }
    public ExternalReadAccessRepositoryDescriptor RepositoryDescriptor { get; }
}
