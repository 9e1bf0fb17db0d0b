/*
 * Builds a project's model symbol folder as the ModelUgoBase subfolder of the project directory.
 */
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Поставщик папки ресурсов проекта.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
sealed class ProjectGraphicSymbolsFoldersProvider : IProjectGraphicSymbolsFoldersProvider
{
	private const string ModelGraphicSymbolsFolder = "ModelUgoBase";

	public string Provide(IProjectLocation projectLocation)
	{
		Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));

		// Only composes the path; the folder is neither created nor checked here.
		var result = Path.Combine(projectLocation.Directory, ModelGraphicSymbolsFolder);

		return result;
	}
}
