using System.ComponentModel;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Константы для условных графических обозначений.
/// </summary>
[Localizable(false)]
public static class GraphicSymbolConstants
{
	/// <summary>
	/// Паттерн названия файла УГО.
	/// </summary>
	public static string DwgPattern => "*.dwg";

	/// <summary>
	/// Расширение файла УГО.
	/// </summary>
	public static string DwgExtension => ".dwg";

	/// <summary>
	/// Имя файла метаданных.
	/// </summary>
	public static string MetaDataFileName => "MetaData.json";

	/// <summary>
	/// Имя файла с предпросмотром.
	/// </summary>
	public static string PreviewFileName => "Preview.bmp";
}
