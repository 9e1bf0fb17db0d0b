/*
 * Gives the open table source view command its description, the OpenTableSourceView string from
 * project resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class OpenTableSourceViewCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.OpenTableSourceView;
}
