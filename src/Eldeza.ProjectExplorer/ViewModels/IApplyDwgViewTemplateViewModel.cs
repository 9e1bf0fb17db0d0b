using System.Collections.Generic;
using Eldeza.ProductCategorization.Ui;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The model of the window that picks a drawing view template to apply to a view.
/// </summary>
public interface IApplyDwgViewTemplateViewModel
{
	/// <summary>
	/// Gets or sets the template picked in the window.
	/// </summary>
	CategorizedProductWithViews? SelectedTemplate { get; set; }

	/// <summary>
	/// Gets the project's and the program's templates offered, by category.
	/// </summary>
	IReadOnlyList<CategorizedProductWithViews> Templates { get; }
}
