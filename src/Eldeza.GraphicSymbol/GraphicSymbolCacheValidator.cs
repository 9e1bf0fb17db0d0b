using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Валидация актуальности кэша условного графического обозначения.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
sealed class GraphicSymbolCacheValidator : IGraphicSymbolCacheValidator
{
	/// <summary>
	/// Returns true only when both the metadata file and the preview exist and neither is older
	/// than the drawing.
	/// </summary>
	public bool IsUpToDate(string graphicSymbolPath, string metaDataFile, string previewFile)
	{
		Guard.ThrowIf.Argument.IsNull(graphicSymbolPath, nameof(graphicSymbolPath));
		Guard.ThrowIf.Argument.IsNull(metaDataFile, nameof(metaDataFile));
		Guard.ThrowIf.Argument.IsNull(previewFile, nameof(previewFile));

		// A missing drawing throws instead of returning false, so callers must check that the file
		// exists first.
		if (!File.Exists(graphicSymbolPath))
			throw new ArgumentException(@"Graphic symbol file not exists");

		var graphicSymbolFileInfo = new FileInfo(graphicSymbolPath);

		// The && skips the preview check once the metadata is already out of date.
		var result = IsFileUpToDate(metaDataFile, graphicSymbolFileInfo)
					 && IsFileUpToDate(previewFile, graphicSymbolFileInfo);
		return result;
	}

	/// <summary>
	/// Проверяет актуальность файла кэша. 
	/// </summary>
	/// <param name="filePath">Путь к файлу кэша.</param>
	/// <param name="graphicSymbolFileInfo">Инфо файла с графическим обозначением.</param>
	/// <returns>True - Кэш актуален. False - Кэш не актуален</returns>
	/// <remarks>Пришлось перестать использовать LastAccessTime, потому, что он к сожалению стал не корректно обновляться.</remarks>
	private bool IsFileUpToDate(string filePath, FileInfo graphicSymbolFileInfo)
	{
		if (!File.Exists(filePath))
			return false;

		var metaDataFileInfo = new FileInfo(filePath);

		// Uses the last write time; a cache file written at the same instant as the drawing still
		// counts as current.
		return metaDataFileInfo.LastWriteTime >= graphicSymbolFileInfo.LastWriteTime;
		
	}
}
