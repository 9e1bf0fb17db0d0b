/*
 * Resolves which drawing template file to use for documentation. It takes the user's stored 2D or
 * 3D path if that file exists, otherwise a default template in the local application data folder,
 * otherwise an empty string.
 */
using Eldeza.Application;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.UserData;

namespace Eldeza.DocumentTemplateSettings.Representation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentDwgTemplateProvider : IConcurrentDwgTemplateProvider
{
	private readonly IConcurrentUserDataManager _dataManager;
	private readonly string _defaultTemplatePath;

	public ConcurrentDwgTemplateProvider(IApplicationInformation applicationInformation, IConcurrentUserDataManager dataManager)
	{
		Guard.ThrowIf.Argument.IsNull(dataManager);
		Guard.ThrowIf.Argument.IsNull(applicationInformation);

		_dataManager = dataManager;
		_defaultTemplatePath = Path.Combine(applicationInformation.LocalAppDataFolder, "DocumentTemplates", "ELDEZA.dwt");
	}

	public string GetDocumentTemplatePath(bool showProjection)
	{
		// An unset stored path comes back empty and fails the existence check below.
		string path = showProjection
			? _dataManager.GetDocument2DTemplatePath()
			: _dataManager.GetDocument3DTemplatePath();

		if (File.Exists(path))
		{
			return path;
		}

		if (!File.Exists(_defaultTemplatePath))
		{
			return string.Empty;
		}

		return _defaultTemplatePath;
	}
}
