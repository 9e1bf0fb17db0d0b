/*
 * Requests the descriptions of objects from an external repository. The base class stores the
 * repository descriptor and fixes the result type, so this subclass adds only its display name.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.ProjectImport;

public sealed class GetComponentsFromImportedProjectCommand : GetImportedObjectsCommand
{
    public GetComponentsFromImportedProjectCommand(ExternalReadAccessRepositoryDescriptor repositoryDescriptor) : base(
        repositoryDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor, nameof(repositoryDescriptor));
    }

    public override string Name => Resources.Strings.GetProductsFromImportedProjectCommand;
}
