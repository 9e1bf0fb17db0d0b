/*
 * Immutable description of one graphic symbol: a name, a hierarchy, a path and an optional preview
 * bitmap, which is the only resource it owns.
 */
using System.Drawing;
using Eldeza.CommonValueObjects;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Представляет уго.
/// </summary>
public sealed class GraphicSymbolData
{
	public GraphicSymbolData(string name, string hierarchy, string path, Bitmap? bitmapImage)
	{
		Guard.ThrowIf.Argument.IsNull(path, nameof(path));
		Guard.ThrowIf.Argument.IsNull(hierarchy, nameof(hierarchy));
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));

		Name = name;
		Hierarchy = hierarchy;
		Path = new(path);
		Image = bitmapImage;
	}

	public string Name { get; }

	public string Hierarchy { get; }

	public GraphicSymbolPath Path { get; }

	public Bitmap? Image { get; }

	/// <summary>
	/// Only code in this assembly can release the bitmap.
	/// </summary>
	internal void Dispose()
	{
		Image?.Dispose();
	}

	/// <summary>
	/// This is one shared instance with no image, so calling Dispose on it does nothing.
	/// </summary>
	public static GraphicSymbolData Empty { get; } = new(string.Empty, string.Empty, string.Empty, null);
}
