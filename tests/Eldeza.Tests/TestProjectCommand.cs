using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform.Tasks;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Commands;

namespace Eldeza.Tests;

/// <summary>
/// A project command of a loaded module, as the plug-in's command classes declare themselves.
/// </summary>
[ProjectCadCommand(Group, Name, typeof(TestProjectCommandDescriptionProvider), ModalCadCommandType.Modal)]
internal sealed class TestProjectCommand : IProjectCommand
{
    public const string Group = "ELDEZA_TESTS";
    public const string Name = "ELDEZA_TEST_COMMAND";

    public CadTask InvokeAsync(CadCommandEnvironmentProvider commandEnvironment, CadDocumentCookie currentDocument) => CadTask.CompletedTask;
}

/// <summary>
/// The description the host shows for the test command.
/// </summary>
public sealed class TestProjectCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => "Test command";
}
