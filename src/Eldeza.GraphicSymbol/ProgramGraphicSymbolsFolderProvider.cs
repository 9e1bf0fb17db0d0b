/*
 * Places program symbols and their caches under the local application data folder: symbols go in
 * ProgramUgoBase, and caches go in GraphicSymbolsCache\ProgramUgoBase with one subfolder per file.
 */
using System.IO;
using Eldeza.Application;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Поставщик уго программы.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
sealed class ProgramGraphicSymbolsFolderProvider : IProgramGraphicSymbolsFolderProvider, IGraphicSymbolsFoldersProvider
{
	private const string ProgramGraphicSymbolFolder = "ProgramUgoBase";
	private const string CacheFolderName = "GraphicSymbolsCache";
	/// <summary>
	/// Root for all program symbol caches, kept apart from the symbol folder itself.
	/// </summary>
	private readonly string _globalCacheFolder;

	public ProgramGraphicSymbolsFolderProvider(IApplicationInformation applicationInformation)
	{
		Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));

		// Both paths are computed once from the application information.
		GraphicSymbolsFolder = Path.Combine(applicationInformation.LocalAppDataFolder, ProgramGraphicSymbolFolder);
		_globalCacheFolder = Path.Combine(applicationInformation.LocalAppDataFolder, CacheFolderName);
	}

	/// <summary>
	/// УГО программы.
	/// </summary>
	public string GraphicSymbolsFolder { get; }

	/// <inheritdoc />
	public string GetGraphicSymbolsCacheFolder(string originalFileName)
	{
		Guard.ThrowIf.Argument.IsNull(originalFileName, nameof(originalFileName));

		// Example: "Lamp.dwg" in any directory gives
		// <LocalAppData>\GraphicSymbolsCache\ProgramUgoBase\Lamp, because the extension and the
		// directory are dropped.
		var result = Path.Combine(_globalCacheFolder, ProgramGraphicSymbolFolder, Path.GetFileNameWithoutExtension(originalFileName));

		return result;
	}
}
