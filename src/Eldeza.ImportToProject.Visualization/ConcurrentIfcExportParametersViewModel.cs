using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.IfcMapping;
using Eldeza.Import.Commands;
using Eldeza.ImportToProject.Visualization.UserData;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Strings = Eldeza.ImportToProject.Visualization.Resources.Strings;

namespace Eldeza.ImportToProject.Visualization;

/// <summary>
/// The IFC export dialog's state for one model: the IFC version, the mapping profile the version offers with its
/// modes, and the instances and systems left out. It opens with the choices last confirmed for the model in the
/// project's user data and keeps the confirmed ones there.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcExportParametersViewModel : IConcurrentIfcExportParametersViewModel
{
	private readonly ModelId _modelId;
	private readonly IfcMappingProfilesByVersion _mappingProfiles;
	private readonly IConcurrentProjectUserDataManager _userDataManager;
	private readonly ProductInfo _emptyMappingProfile = new(ProductId.Empty, Strings.ExportWithoutProfile);
	private IfcVersion _selectedIfcVersion;
	private ProductInfo _selectedMappingProfile;
	private IfcElementsExportMode _elementsExportMode;
	private IfcPropertiesExportMode _propertiesExportMode;

	/// <summary>
	/// The dialog for a model the open view shows: the visible instances can be chosen alone.
	/// </summary>
	public ConcurrentIfcExportParametersViewModel(ProductInstancesToExport productInstancesToExport, ConstantList<ProductInfo> usedSystems,
		IfcMappingProfilesByVersion mappingProfiles, IVisibleProductInstancesSelector visibleProductInstancesSelector,
		IConcurrentProjectUserDataManager userDataManager)
		: this(productInstancesToExport, usedSystems, mappingProfiles, userDataManager,
			Guard.ThrowIf.Argument.IsNull(visibleProductInstancesSelector))
	{
	}

	public ConcurrentIfcExportParametersViewModel(ProductInstancesToExport productInstancesToExport, ConstantList<ProductInfo> usedSystems,
		IfcMappingProfilesByVersion mappingProfiles, IConcurrentProjectUserDataManager userDataManager)
		: this(productInstancesToExport, usedSystems, mappingProfiles, userDataManager, null)
	{
	}

	private ConcurrentIfcExportParametersViewModel(ProductInstancesToExport productInstancesToExport, ConstantList<ProductInfo> usedSystems,
		IfcMappingProfilesByVersion mappingProfiles, IConcurrentProjectUserDataManager userDataManager,
		IVisibleProductInstancesSelector? visibleProductInstancesSelector)
	{
		Guard.ThrowIf.Argument.IsNull(productInstancesToExport);
		Guard.ThrowIf.Argument.IsStructNotInitialized(usedSystems.IsValid);
		Guard.ThrowIf.Argument.IsNull(mappingProfiles);
		Guard.ThrowIf.Argument.IsNull(userDataManager);
		_modelId = productInstancesToExport.Owner.Id.ModelId;
		_mappingProfiles = mappingProfiles;
		_userDataManager = userDataManager;
		ElementsFilter = new IfcElementsExportFilterViewModel(productInstancesToExport, visibleProductInstancesSelector);
		SystemsFilter = new IfcSystemsExportFilterViewModel(usedSystems);
		ResetSelectedMappingProfileCommand = new RelayCommand(_ => IsMappingProfileSelected, _ => SelectedMappingProfile = _emptyMappingProfile);

		// The version last confirmed for the model, else the newest supported one.
		var savedVersion = userDataManager.GetRecentIfcExportVersion(new IfcExportVersionUserDataKey(_modelId))?.Version;
		_selectedIfcVersion = savedVersion is { } version && IfcVersions.Contains(version) ? version : IfcVersions[^1];
		// The profile last confirmed, with its modes, while the version still offers it.
		IfcExportProfileUserData? savedProfile = userDataManager.GetRecentIfcExportProfile(new IfcExportProfileUserDataKey(_modelId));
		_selectedMappingProfile = MappingProfiles.FirstOrDefault(profile => savedProfile?.MappingProfileId is { } id && profile.Id == id) ?? _emptyMappingProfile;
		_elementsExportMode = savedProfile?.ElementsExportMode ?? IfcElementsExportMode.AllModelElements;
		_propertiesExportMode = savedProfile?.PropertiesExportMode ?? IfcPropertiesExportMode.AllElementProperties;
		ExcludedObjectsToIfcExport? savedObjects = userDataManager.GetRecentExcludedObjectsToIfcExport(new ExcludedObjectsToIfcExportKey(_modelId));
		if (savedObjects is not null)
			ElementsFilter.ApplyExcludedObjects(savedObjects);
		ExcludedSystemsToIfcExport? savedSystems = userDataManager.GetRecentExcludedSystemsToIfcExport(new ExcludedSystemsToIfcExportKey(_modelId));
		if (savedSystems is not null)
			SystemsFilter.ApplyExcludedSystems(savedSystems);
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	public IReadOnlyList<IfcVersion> IfcVersions => Eldeza.ModelsRepository.DataProvider.IfcVersions.SupportedVersions;

	/// <summary>
	/// A version that does not offer the chosen profile drops it for export without a profile.
	/// </summary>
	public IfcVersion SelectedIfcVersion
	{
		get => _selectedIfcVersion;
		set
		{
			if (_selectedIfcVersion == value)
				return;
			_selectedIfcVersion = value;
			OnPropertyChanged();
			OnPropertyChanged(nameof(MappingProfiles));
			if (!MappingProfiles.Contains(SelectedMappingProfile))
				SelectedMappingProfile = _emptyMappingProfile;
		}
	}

	/// <summary>
	/// Export without a profile first, then the profiles the chosen version offers, by name.
	/// </summary>
	public IEnumerable<ProductInfo> MappingProfiles => _mappingProfiles.GetProfiles(SelectedIfcVersion).AsEnumerable().Prepend(_emptyMappingProfile);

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
			OnPropertyChanged(nameof(IsMappingProfileSelected));
			ResetSelectedMappingProfileCommand.Invalidate();
		}
	}

	public bool IsMappingProfileSelected => SelectedMappingProfile.Id.IsEmpty() == false;

	public IReadOnlyList<IfcElementsExportMode> ElementsExportModes { get; } = Enum.GetValues<IfcElementsExportMode>();

	/// <summary>
	/// Which objects a profile's export takes; read only with a profile.
	/// </summary>
	public IfcElementsExportMode ElementsExportMode
	{
		get => _elementsExportMode;
		set
		{
			if (_elementsExportMode == value)
				return;
			_elementsExportMode = value;
			OnPropertyChanged();
		}
	}

	public IReadOnlyList<IfcPropertiesExportMode> PropertiesExportModes { get; } = Enum.GetValues<IfcPropertiesExportMode>();

	/// <summary>
	/// Which properties a profile's export takes; read only with a profile.
	/// </summary>
	public IfcPropertiesExportMode PropertiesExportMode
	{
		get => _propertiesExportMode;
		set
		{
			if (_propertiesExportMode == value)
				return;
			_propertiesExportMode = value;
			OnPropertyChanged();
		}
	}

	public IfcElementsExportFilterViewModel ElementsFilter { get; }

	public IfcSystemsExportFilterViewModel SystemsFilter { get; }

	public ICommandInvalidatable ResetSelectedMappingProfileCommand { get; }

	/// <summary>
	/// The choices as the export takes them, kept for the model as the ones it opens with next time. The
	/// systems left out of other exports of the model, which the dialog did not list, stay left out.
	/// </summary>
	public IfcExportParameters GetExportParametersAndSave()
	{
		var excludedObjects = ElementsFilter.GetExcludedObjects();
		var excludedSystems = SystemsFilter.GetExcludedSystems();
		var listedSystems = SystemsFilter.RootItem.Items.Select(item => item.Id).ToConstantSet();
		var profileSelection = IsMappingProfileSelected
			? new Optional<IfcExportProfileSelection>(new IfcExportProfileSelection(SelectedMappingProfile.Id, ElementsExportMode, PropertiesExportMode))
			: Optional<IfcExportProfileSelection>.None;

		_userDataManager.SetRecentIfcExportVersion(new IfcExportVersionUserDataKey(_modelId), IfcExportVersionUserData.Create(SelectedIfcVersion));
		_userDataManager.SetRecentIfcExportProfile(new IfcExportProfileUserDataKey(_modelId),
			IfcExportProfileUserData.Create(SelectedMappingProfile.Id, ElementsExportMode, PropertiesExportMode));
		_userDataManager.SetRecentExcludedObjectsToIfcExport(new ExcludedObjectsToIfcExportKey(_modelId), ExcludedObjectsToIfcExport.Create(excludedObjects));
		var systemsKey = new ExcludedSystemsToIfcExportKey(_modelId);
		ExcludedSystemsToIfcExport? savedSystems = _userDataManager.GetRecentExcludedSystemsToIfcExport(systemsKey);
		_userDataManager.SetRecentExcludedSystemsToIfcExport(systemsKey, savedSystems is null
			? ExcludedSystemsToIfcExport.Create(excludedSystems)
			: savedSystems.WithUpdatedSelection(listedSystems, excludedSystems));

		return new IfcExportParameters(SelectedIfcVersion, excludedObjects, excludedSystems, profileSelection);
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
