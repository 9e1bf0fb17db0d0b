/*
 * Gives the select clip source view command its description, the SelectClipSourceView string from
 * project resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class SelectClipSourceViewCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.SelectClipSourceView;
}
