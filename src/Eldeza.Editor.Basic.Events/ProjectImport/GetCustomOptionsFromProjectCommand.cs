using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.ProjectImport;

/// <summary>
/// Requests the descriptions of objects from an external repository. The base class stores the
/// repository descriptor and fixes the result type, so this subclass adds only its display name.
/// </summary>
public sealed class GetCustomOptionsFromProjectCommand : GetImportedObjectsCommand
{
    public GetCustomOptionsFromProjectCommand(ExternalReadAccessRepositoryDescriptor repositoryDescriptor) : base(
        repositoryDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor, nameof(repositoryDescriptor));
    }

    public override string Name => Resources.Strings.ImportCustomOptionsToProjectCommand;
}
