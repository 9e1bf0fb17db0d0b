/*
 * Gives the current project's symbol folder, fixed at construction, and maps each symbol file to
 * its cache folder inside that same folder.
 */
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Поставщик уго проекта.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
sealed class ModelGraphicSymbolsFoldersProvider : IModelGraphicSymbolsFoldersProvider, IGraphicSymbolsFoldersProvider
{
	public ModelGraphicSymbolsFoldersProvider(IProjectLocation projectLocation,
		IProjectGraphicSymbolsFoldersProvider projectGraphicSymbolsFoldersProvider)
	{
		Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));
		Guard.ThrowIf.Argument.IsNull(projectGraphicSymbolsFoldersProvider, nameof(projectGraphicSymbolsFoldersProvider));

		// The folder is computed once, so a later change of project location is not seen by this
		// instance.
		GraphicSymbolsFolder = projectGraphicSymbolsFoldersProvider.Provide(projectLocation);
	}

	/// <summary>
	/// УГО текущего проекта.
	/// </summary>
	public string GraphicSymbolsFolder { get; }

	/// <inheritdoc />
	public string GetGraphicSymbolsCacheFolder(string originalFileName)
	{
		Guard.ThrowIf.Argument.IsNull(originalFileName, nameof(originalFileName));

		// Only the file name without its extension is used, so "Motor.dwg" and
		// "D:\Other\Motor.dwg" both map to <folder>\Motor.
		var result = Path.Combine(GraphicSymbolsFolder, Path.GetFileNameWithoutExtension(originalFileName));

		return result;
	}
}
