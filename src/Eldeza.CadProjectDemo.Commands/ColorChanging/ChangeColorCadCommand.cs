/*
 * Runs a CAD command that asks the user for a color to match and then a replacement color, each in
 * its own modal ColorQueryDialog. It sends both ColorQuery values as a ChangeColorCommand through
 * the repository commands client. It prints a count summary to the CAD input manager. Declining
 * either dialog ends the command before anything is sent.
 */
using Eldeza.Core.Wpf;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadProjectDemo.Commands.ColorChanging;

[ProjectCadCommand("ELDEZA_COMMON", "ELDEZA_CHANGE_COLOR", typeof(ChangeColorCommandDescriptionProvider), ModalCadCommandType.ExecuteOutsideOfModalCommands)]
public sealed class ChangeColorCadCommand : IProjectCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IModalWindowService _modalWindowService;

    public ChangeColorCadCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        _commandsClient = commandsClient;
        _modalWindowService = modalWindowService;
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument)
    {
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));

        // The first dialog shows Strings.Any as the watermark for components the user leaves
        // unset.
        var queryToChangeColorDialog = new ColorQueryDialog(Strings.Any) { Title = Strings.ColorToChange };
        // Only an explicit true continues. Any other result, including a closed or cancelled
        // dialog, ends the command silently.
        if (_modalWindowService.ShowDialogOnOwner(queryToChangeColorDialog) == true)
        {
            // The second dialog shows Strings.DoNotChange as the watermark for components the user
            // leaves unset.
            var queryToNewColorDialog = new ColorQueryDialog(Strings.DoNotChange) { Title = Strings.SpecifyNewColor };
            if (_modalWindowService.ShowDialogOnOwner(queryToNewColorDialog) == true)
            {
                var command = new ChangeColorCommand(queryToChangeColorDialog.Data, queryToNewColorDialog.Data);
                // ContinueOnCadThread resumes on the CAD thread, where the input manager is used
                // below.
                var result = await _commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread();

                ChangeColorCommandResult output = default;
                // If the result carries no output, nothing is printed.
                if (result.TryGetOutput(out output) == false) return;

                // Zero matches gets its own message instead of a "0 of 0" summary.
                if (output.MatchingObjectsCount == 0)
                {
                    provider.CadEnvironment.InputManager.Print(Strings.ThereWereNoObjectsWithSpecifiedColor);
                    return;
                }

                // Example: 3 changed out of 5 matching passes (3, 5) to the formatted result
                // string.
                provider.CadEnvironment.InputManager.Print(Strings.ColorChangingResult(output.ChangedObjectsCount, output.MatchingObjectsCount));
            }
        }
    }
}
