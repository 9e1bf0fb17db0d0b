/*
 * Asks the user for a product name by passing the caller's window title, a fixed name label and a
 * watermark resource to IValueInputDialog. It returns whether a value was confirmed and hands the
 * text back through the out parameter.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ProjectExplorer.ViewModels;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProductNameInputDialog : IProductNameInputDialog
{
	private readonly IValueInputDialog _valueInputDialog;

	public ProductNameInputDialog(IValueInputDialog valueInputDialog)
	{
		Guard.ThrowIf.Argument.IsNull(valueInputDialog);

		_valueInputDialog = valueInputDialog;
	}

	public bool TryGetProductName(string windowTitle, out string productName)
	{
		Guard.ThrowIf.Argument.IsNull(windowTitle);

		return _valueInputDialog.TryGetValue(
			windowTitle,
			Resources.Strings.Name_,
			Resources.Strings.EnterName,
			out productName);
	}
}
