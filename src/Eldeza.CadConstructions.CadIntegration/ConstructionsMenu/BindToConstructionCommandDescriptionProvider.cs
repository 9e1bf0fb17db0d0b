using Eldeza.CadCommands;
using ClientCommandsResources = Eldeza.Constructions.ClientCommands.Resources;

namespace Eldeza.CadConstructions.CadIntegration.ConstructionsMenu
{
    /// <summary>
    /// Поставляет описание команды «Привязать к конструкции».
    /// </summary>
    internal sealed class BindToConstructionCommandDescriptionProvider : ICommandDescriptionProvider
    {
        // ReSharper disable UnusedMember.Global
        // ReSharper disable ConvertToAutoProperty
        public string Description => ClientCommandsResources.Strings.BindToConstructionWindowTitle;
        // ReSharper restore ConvertToAutoProperty
        // ReSharper restore UnusedMember.Global
    }
}
