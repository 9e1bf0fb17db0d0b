/*
 * Supplies the localized AddLevel string as the add-level command's description text.
 */
using Eldeza.CadCommands;
using Eldeza.CadLevel.Commands.Resources;

namespace Eldeza.CadLevel.Commands
{
    public sealed class AddLevelCommandDescriptionProvider : ICommandDescriptionProvider
    {
        /// <inheritdoc/>
        public string Description => Strings.AddLevel;
    }
}
