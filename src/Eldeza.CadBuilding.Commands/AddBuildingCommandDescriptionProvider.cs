/*
 * Supplies the command's description text from the localized AddBuilding resource string.
 */
using Eldeza.CadCommands;

using static Eldeza.CadBuilding.Commands.Resources.Strings;

namespace Eldeza.CadBuilding.Commands
{
	public sealed class AddBuildingCommandDescriptionProvider : ICommandDescriptionProvider
	{
		public string Description => AddBuilding;
	}
}
