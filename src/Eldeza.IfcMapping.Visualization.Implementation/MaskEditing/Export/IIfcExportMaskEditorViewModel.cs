using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;

/// <summary>
/// The view model of the editor of masks exporting data to IFC files.
/// </summary>
internal interface IIfcExportMaskEditorViewModel : IIfcMaskEditorViewModel
{
	/// <summary>
	/// The mask as edited.
	/// </summary>
	IfcMappingPropertyExportMask CurrentMask { get; }

	/// <summary>
	/// The mask's dependencies the user may insert.
	/// </summary>
	ConstantList<IfcExportMaskDependencyViewModel> Dependencies { get; }
}
