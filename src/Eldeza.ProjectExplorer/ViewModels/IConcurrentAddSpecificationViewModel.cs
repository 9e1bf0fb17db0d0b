using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The specification type chosen in the add specification window; null while none is chosen.
/// </summary>
public interface IConcurrentAddSpecificationViewModel
{
	/// <summary>
	/// The types offered in the window, in the order shown.
	/// </summary>
	IReadOnlyList<SpecificationType> SpecificationTypes { get; }

	SpecificationType? SelectedSpecificationType { get; set; }
}
