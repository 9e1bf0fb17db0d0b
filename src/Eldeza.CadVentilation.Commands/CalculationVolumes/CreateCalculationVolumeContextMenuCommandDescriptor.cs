/*
 * Defines the context-menu entry for creating a calculation volume. It has a fixed id, a localized
 * name from the shared ventilation strings, and an icon from the local image resources. The name
 * and icon are read once, when the descriptor is constructed.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadVentilation.Commands.Resources;
using System.Drawing;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes
{
    internal sealed class CreateCalculationVolumeContextMenuCommandDescriptor : SpaceViewCadCommandContextMenuCommandDescriptor
    {
        public override string Id => @"CreateCalculationVolume";

        public override string Name { get; } = Eldeza.Ventilation.Commands.Resources.Strings.CreateCalculationVolume;

        public override Bitmap Icon { get; } = Images.CreateCalculationVolume;
    }
}
