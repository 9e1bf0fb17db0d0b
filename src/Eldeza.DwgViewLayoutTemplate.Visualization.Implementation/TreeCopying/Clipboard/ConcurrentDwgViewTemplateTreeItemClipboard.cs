using System.Collections.Generic;

using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard;

/// <inheritdoc cref="IConcurrentDwgViewTemplateTreeItemClipboard" />
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgViewTemplateTreeItemClipboard : ConcurrentTreeItemClipboard<IDwgViewTemplateTreeItem, IDwgViewTemplateCopyableTreeItem>,
	IConcurrentDwgViewTemplateTreeItemClipboard
{
	/// <summary>
	/// Инициализирует новый экземпляр <see cref="ConcurrentDwgViewTemplateTreeItemClipboard"/>.
	/// </summary>
	/// <param name="clipboard">Параллельный системный буфер обмена.</param>
	/// <param name="treeItemPasters">Перечень средств вставки копии элемента дерева настроек 2D-вида.</param>
	public ConcurrentDwgViewTemplateTreeItemClipboard(IConcurrentCustomClipboard clipboard, IReadOnlyList<IDwgViewTemplateTreeItemPaster> treeItemPasters)
		: base(clipboard, treeItemPasters)
	{
		// The base constructor has already received these arguments, so these checks run only
		// after the base type has accepted them.
		Guard.ThrowIf.Argument.IsNull(clipboard);
		Guard.ThrowIf.Argument.IsNull(treeItemPasters);
	}
}
