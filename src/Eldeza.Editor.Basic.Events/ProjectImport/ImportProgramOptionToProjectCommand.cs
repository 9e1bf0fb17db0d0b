/*
 * Carries the facade id of a program option for a repository command whose output is EmptyOutput.
 * The id is checked for null and then kept unchanged.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.ProjectImport;

public sealed class ImportProgramOptionToProjectCommand : IRepositoryCommand<EmptyOutput>
{
    public ImportProgramOptionToProjectCommand(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
        FacadeId = facadeId;
    }

    public string Name => Resources.Strings.ImportProgramOptionToProjectCommand;
    public FamilyFacadeId FacadeId { get; }
}
