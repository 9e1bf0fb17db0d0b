/*
 * Decides, for a symbol file, whether it belongs to the project model or to the program, and where
 * its cache folder lies, by forwarding to the model or the program folder provider.
 */
using System;
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Поставщик папки с условными графическими обозначениями.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
sealed class GraphicSymbolFolderProvider : IGraphicSymbolFolderProvider
{
	private readonly IModelGraphicSymbolsFoldersProvider _modelGraphicSymbolsFoldersProvider;
	private readonly IProgramGraphicSymbolsFolderProvider _programGraphicSymbolsFolderProvider;

	public GraphicSymbolFolderProvider(IModelGraphicSymbolsFoldersProvider modelGraphicSymbolsFoldersProvider,
		IProgramGraphicSymbolsFolderProvider programGraphicSymbolsFolderProvider)
	{
		Guard.ThrowIf.Argument.IsNull(modelGraphicSymbolsFoldersProvider, nameof(modelGraphicSymbolsFoldersProvider));
		Guard.ThrowIf.Argument.IsNull(programGraphicSymbolsFolderProvider, nameof(programGraphicSymbolsFolderProvider));

		_modelGraphicSymbolsFoldersProvider = modelGraphicSymbolsFoldersProvider;
		_programGraphicSymbolsFolderProvider = programGraphicSymbolsFolderProvider;
	}

	/// <inheritdoc />
	public string ModelFolder => _modelGraphicSymbolsFoldersProvider.GraphicSymbolsFolder;

	/// <inheritdoc />
	public string ProgramFolder => _programGraphicSymbolsFolderProvider.GraphicSymbolsFolder;

	/// <inheritdoc />
	public string GetMetadataFolder(string filePath)
	{
		Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

		// The choice rests on IsModelGraphicSymbol, so a relative path always gets a cache folder
		// under the model folder.
		var graphicSymbolMetadataFolder = IsModelGraphicSymbol(filePath)
			? _modelGraphicSymbolsFoldersProvider.GetGraphicSymbolsCacheFolder(filePath)
			: _programGraphicSymbolsFolderProvider.GetGraphicSymbolsCacheFolder(filePath);

		return graphicSymbolMetadataFolder;
	}
	
	/// <inheritdoc />
	public bool IsModelGraphicSymbol(string path)
	{
		Guard.ThrowIf.Argument.IsNull(path, nameof(path));

		// Relative paths count as model symbols, and rooted ones count only when they contain
		// ModelFolder anywhere, ignoring case. Example: with ModelFolder D:\Work\ModelUgoBase,
		// both "Motor.dwg" and "d:\work\modelugobase\Motor.dwg" are model symbols, while a file
		// under the program folder is not.
		var isModelGraphicSymbol = !Path.IsPathRooted(path) || path.Contains(ModelFolder, StringComparison.OrdinalIgnoreCase);

		return isModelGraphicSymbol;
	}
}
