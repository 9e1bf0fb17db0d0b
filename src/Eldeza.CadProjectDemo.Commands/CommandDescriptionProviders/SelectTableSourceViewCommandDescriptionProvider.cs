/*
 * Gives the select table source view command its description, the SelectTableSourceView string
 * from project resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class SelectTableSourceViewCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.SelectTableSourceView;
}
