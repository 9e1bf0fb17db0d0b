/*
 * Describes the add-level context menu entry for space views: a fixed "AddLevel" id, plus a
 * localized name and icon read from resources when the descriptor is constructed.
 */
using System.Drawing;
using Eldeza.CadCommands.Utils;
using Eldeza.CadLevel.Commands.Resources;

namespace Eldeza.CadLevel.Commands
{
    internal sealed class AddLevelContextMenuCommandDescriptor : SpaceViewCadCommandContextMenuCommandDescriptor
    {
        /// <inheritdoc />
        public override string Id => "AddLevel";

        /// <inheritdoc />
        public override string Name { get; } = Strings.AddLevel;

        /// <inheritdoc />
        public override Bitmap Icon { get; } = Images.AddLevel;
    }
}
