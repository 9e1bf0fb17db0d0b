/*
 * Gives the open clip source view command its description, the OpenClipSourceView string from
 * project resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class OpenClipSourceViewCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.OpenClipSourceView;
}
