using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;

/// <summary>
/// The view model of the editor of masks importing data from IFC files.
/// </summary>
internal interface IIfcImportMaskEditorViewModel : IIfcMaskEditorViewModel
{
	/// <summary>
	/// The mask as edited.
	/// </summary>
	IfcMappingPropertyImportMask CurrentMask { get; }

	/// <summary>
	/// The mask's dependencies the user may insert.
	/// </summary>
	ConstantList<IfcImportMaskDependencyViewModel> Dependencies { get; }
}
