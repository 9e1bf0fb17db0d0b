/*
 * Supplies the templates section of the settings tree: a branch holding two leaves, one for view
 * templates and one for project templates. Each leaf's view model comes from its own injected
 * factory. It is created anew on every ProvideTreeItem call and bound to the given window
 * lifetime, so nothing is shared between calls.
 */
using Eldeza.DocumentTemplateSettings.Representation;
using Eldeza.Container;
using Eldeza.ProjectTemplateSettings.Representation.ViewModels;
using Eldeza.Settings.Representation;
using Eldeza.Settings.RepresentationProviders.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.Settings.RepresentationProviders
{
  [SettingsRepresentationProvider]
  internal sealed class ConcurrentTemplatesSettingsRepresentationProvider : IConcurrentSettingsRepresentationProvider
  {
    private readonly IFactory<IDocumentTemplateSettingsViewModel> _documentTemplateSettingsViewModelFactory;
    private readonly IFactory<IProjectTemplateSettingsViewModel> _projectTemplateSettingsViewModelFactory;


    public ConcurrentTemplatesSettingsRepresentationProvider(IFactory<IDocumentTemplateSettingsViewModel> documentTemplateSettingsViewModelFactory,
                                                             IFactory<IProjectTemplateSettingsViewModel> projectTemplateSettingsViewModelFactory)
    {
      Guard.ThrowIf.Argument.IsNull(documentTemplateSettingsViewModelFactory, nameof(documentTemplateSettingsViewModelFactory));
      Guard.ThrowIf.Argument.IsNull(projectTemplateSettingsViewModelFactory, nameof(projectTemplateSettingsViewModelFactory));

      _documentTemplateSettingsViewModelFactory = documentTemplateSettingsViewModelFactory;
      _projectTemplateSettingsViewModelFactory = projectTemplateSettingsViewModelFactory;
    }


    public SettingsTreeItem ProvideTreeItem(ILifetime windowLifetime)
    {
      Guard.ThrowIf.Argument.IsNull(windowLifetime, nameof(windowLifetime));
      
      // Both leaves are built before the branch, each with branchChildren null. The view-template
      // leaf is created first, so its factory runs before the project-template factory.
      var documentTemplatesSettingsTreeItem = new SettingsTreeItem(Strings.ViewsTemplatesTitle,
                                                                   branchChildren       : null,
                                                                   _documentTemplateSettingsViewModelFactory.Create(windowLifetime));

      var projectTemplatesSettingsTreeItem = new SettingsTreeItem(Strings.ProjectTemplatesTitle,
                                                                  branchChildren       : null,
                                                                  _projectTemplateSettingsViewModelFactory.Create(windowLifetime));

      // Children are passed as an array in a fixed order: view templates first, then project
      // templates. Unlike the leaves, this branch call passes no view model argument.
      return new SettingsTreeItem(Strings.TemplatesSettingsBranchName,
                                  new[]
                                  {
                                    documentTemplatesSettingsTreeItem,
                                    projectTemplatesSettingsTreeItem
                                  });
    }
  }
}
