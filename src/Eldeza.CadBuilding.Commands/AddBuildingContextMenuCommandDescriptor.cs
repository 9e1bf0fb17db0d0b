/*
 * Supplies the fixed identifier, localized display name and icon for the add-building context menu
 * entry.
 */
using System.Drawing;

using Eldeza.CadCommands.Utils;

using static Eldeza.CadBuilding.Commands.Resources.Images;
using static Eldeza.CadBuilding.Commands.Resources.Strings;

namespace Eldeza.CadBuilding.Commands
{
	internal sealed class AddBuildingContextMenuCommandDescriptor : SpaceViewCadCommandContextMenuCommandDescriptor
	{
		public override string Id { get; } = "AddBuilding";
		/// <summary>
		/// Qualified explicitly because both static resource imports expose an AddBuilding member,
		/// so the bare name would be ambiguous.
		/// </summary>
		public override string Name { get; } = Resources.Strings.AddBuilding;
		public override Bitmap Icon { get; } = Resources.Images.AddBuilding;
	}
}
