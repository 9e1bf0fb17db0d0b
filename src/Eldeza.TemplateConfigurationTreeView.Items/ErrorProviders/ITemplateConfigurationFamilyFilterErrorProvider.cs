using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

namespace Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

/// <summary>
/// One rule that a family filter of a template configuration tree must keep.
/// </summary>
public interface ITemplateConfigurationFamilyFilterErrorProvider : ITemplateConfigurationTreeItemErrorProvider<TemplateConfigurationFamilyFilterItem>;
