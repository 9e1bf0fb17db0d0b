/*
 * Pairs a line weight with a color. DefaultTraits gives default-mode values for both.
 */
namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

using Prisarix.CadInterop.Objects.Primitives;

internal readonly record struct SourceEntityTraits(LineWeight LineWeight, Color Color)
{
	/// <summary>
	/// The property is expression-bodied, so each read builds a new value; record equality compares
	/// both members.
	/// </summary>
	public static SourceEntityTraits DefaultTraits => new(DefaultLineWeight, DefaultColor);

	private static LineWeight DefaultLineWeight => new LineWeight(LineWeightValue.ByDefault, LineWeightMode.Default);
	/// <summary>
	/// All three color components are zero, with ColorMode.Default.
	/// </summary>
	private static Color DefaultColor           => new Color(0, 0, 0, ColorMode.Default);
}
