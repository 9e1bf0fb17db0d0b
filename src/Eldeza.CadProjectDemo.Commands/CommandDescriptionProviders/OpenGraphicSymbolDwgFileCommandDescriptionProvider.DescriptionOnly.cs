/*
 * Describes the open graphic symbol DWG file command with the OpenGraphicSymbolDwgFile string from
 * Editor.Basic.Events resources.
 */
using Eldeza.CadCommands;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    internal sealed class OpenGraphicSymbolDwgFileCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.OpenGraphicSymbolDwgFile;
    }
}
