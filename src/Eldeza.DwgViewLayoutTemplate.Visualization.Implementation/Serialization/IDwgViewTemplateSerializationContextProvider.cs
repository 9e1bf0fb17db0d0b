using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization;

/// <summary>
/// Gives the context a copied DWG view template tree item is restored in when pasted.
/// </summary>
internal interface IDwgViewTemplateSerializationContextProvider : ITreeItemSerializationContextProvider<IDwgViewTemplateTreeItem>
{
}
