/*
 * Describes the view model behind the IFC export settings. Each selectable value pairs a read-only
 * list of choices with a settable current choice, and the model also exposes element and system
 * filters and a command that resets the mapping profile. Changes are reported through
 * INotifyPropertyChanged, and GetExportParametersAndSave returns the chosen settings as
 * IfcExportParameters.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Import.Commands;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;

namespace Eldeza.ImportToProject.Visualization;

public interface IConcurrentIfcExportParametersViewModel : INotifyPropertyChanged
{
	IReadOnlyList<IfcVersion> IfcVersions { get; }

	IfcVersion SelectedIfcVersion { get; set; }

	IEnumerable<ProductInfo> MappingProfiles { get; }

	ProductInfo SelectedMappingProfile { get; set; }

	bool IsMappingProfileSelected { get; }

	IReadOnlyList<IfcElementsExportMode> ElementsExportModes { get; }

	IfcElementsExportMode ElementsExportMode { get; set; }

	IReadOnlyList<IfcPropertiesExportMode> PropertiesExportModes { get; }

	IfcPropertiesExportMode PropertiesExportMode { get; set; }

	IfcElementsExportFilterViewModel ElementsFilter { get; }

	IfcSystemsExportFilterViewModel SystemsFilter { get; }

	ICommandInvalidatable ResetSelectedMappingProfileCommand { get; }

	IfcExportParameters GetExportParametersAndSave();
}
