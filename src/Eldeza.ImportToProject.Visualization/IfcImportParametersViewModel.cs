/*
 * Holds the IFC import dialog's choices: which imported types to exclude and which mapping profile
 * to use. The type checklist is an ImportedObjectsSelectionViewModel that starts fully checked,
 * and then the initially excluded types are unchecked. The profile list always begins with an
 * entry meaning no profile. If the initial profile ID is not in the list, an extra unavailable
 * entry shows it until the user picks any other profile. GetImportParameters turns the current
 * choices into an IfcImportParameters value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.Functional;
using Eldeza.Import.Commands;
using Eldeza.ImportToProject.Visualization.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.StructLinq;

namespace Eldeza.ImportToProject.Visualization;

public sealed class IfcImportParametersViewModel : INotifyPropertyChanged
{
	public IfcImportParametersViewModel(
		ConstantList<ImportedObjectDescription>        importedTypes,
		ConstantList<ProductInfo>                      mappingProfiles,
		ConstantSet<string>                            initialExcludedTypes,
		Optional<ProductId>                            initialMappingProfileId)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(importedTypes.IsValid);
		Guard.ThrowIf.Argument.IsStructNotInitialized(mappingProfiles.IsValid);
		Guard.ThrowIf.Argument.IsStructNotInitialized(initialExcludedTypes.IsValid);
		TypesSelection = new ImportedObjectsSelectionViewModel<ImportedObjectDescription>(Strings.IfcImportParametersWindowTitle, importedTypes)
			{ AreAllItemsSelected = true, };
		// Collects the descriptions whose Name is listed in initialExcludedTypes. The following
		// call with false unchecks exactly these, so every other type stays checked.
		var selectedTypes = importedTypes.Where(type => initialExcludedTypes.Contains(type.Name)).ToList().ToHashSet();
		TypesSelection.SetItemsSelection(selectedTypes, false);
		// The no-profile entry is always at index 0, ahead of the supplied profiles.
		_mappingProfiles = mappingProfiles.AsEnumerable().Prepend(_emptyMappingProfile).ToArray();
		// Enabled while a profile with a real ID is selected or the unavailable entry still
		// exists. The setter and the reset method call Invalidate so that this is checked again.
		ResetSelectedMappingProfileCommand = new RelayCommand(_ => SelectedMappingProfile.Id.IsEmpty() == false
			|| IsMappingProfileMissing,
			_ => ResetSelectedMappingProfile());
		_selectedMappingProfile = _emptyMappingProfile;
		if (initialMappingProfileId.HasValue)
		{
			// Matching is by ID, so an empty initial ID selects the no-profile entry itself.
			var selectedProfile = _mappingProfiles.FirstOrDefault(profile => profile.Id == initialMappingProfileId.Value);
			if (selectedProfile == null)
			{
				// The unavailable entry keeps the requested ID. If the user leaves it selected,
				// GetImportParameters still returns that ID.
				_missingMappingProfile = new ProductInfo(initialMappingProfileId.Value, Strings.UnavailableProfile);
				_selectedMappingProfile = _missingMappingProfile;
			}
			else
			{
				_selectedMappingProfile = selectedProfile;
			}
		}
	}

	public ImportedObjectsSelectionViewModel<ImportedObjectDescription> TypesSelection { get; }

	/// <summary>
	/// The unavailable entry is appended only while it exists, so the view can show it as the
	/// current choice.
	/// </summary>
	public IEnumerable<ProductInfo> MappingProfiles =>
		_missingMappingProfile != null ? _mappingProfiles.Append(_missingMappingProfile) : _mappingProfiles;
	public bool IsMappingProfileMissing => (_missingMappingProfile == null) == false;
	public ProductInfo SelectedMappingProfile
	{
		get => _selectedMappingProfile;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);
			if (Equals(_selectedMappingProfile, value))
				return;
			_selectedMappingProfile = value;
			OnPropertyChanged();
			// Any real change of selection drops the unavailable entry for good, and the view is
			// told that MappingProfiles and IsMappingProfileMissing changed.
			ClearMissingMappingProfile();
			ResetSelectedMappingProfileCommand.Invalidate();
		}
	}

	public ICommandInvalidatable ResetSelectedMappingProfileCommand { get; }

	public event PropertyChangedEventHandler? PropertyChanged;

	public IfcImportParameters GetImportParameters()
	{
		// Unchecked types become the excluded set, keyed by description Name.
		var excludedTypes = TypesSelection.NotSelectedImportedObjectsDescriptions
			.Select(description => description.Name)
			.ToConstantSet();
		// Any selected entry with an empty ID, the no-profile entry included, becomes None.
		var mappingProfile = SelectedMappingProfile.Id.IsEmpty() ? Optional<ProductId>.None : new Optional<ProductId>(SelectedMappingProfile.Id);
		return new IfcImportParameters(excludedTypes, mappingProfile);
	}

	private void ResetSelectedMappingProfile()
	{
		SelectedMappingProfile = _emptyMappingProfile;
		ResetSelectedMappingProfileCommand.Invalidate();
	}

	private void ClearMissingMappingProfile()
	{
		if (IsMappingProfileMissing == false)
			return;
		_missingMappingProfile = null;
		OnPropertyChanged(nameof(IsMappingProfileMissing));
		OnPropertyChanged(nameof(MappingProfiles));
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	private ProductInfo? _selectedMappingProfile;
	private ProductInfo? _missingMappingProfile;
	private readonly IReadOnlyList<ProductInfo> _mappingProfiles;
	/// <summary>
	/// Field initializers run before the constructor body, so this entry already exists when the
	/// constructor prepends and selects it.
	/// </summary>
	private readonly ProductInfo _emptyMappingProfile = new(ProductId.Empty, Strings.ImportWithoutProfile);
}
