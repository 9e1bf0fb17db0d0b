using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.Windows.Input;
using Prisarix.Common.Guard;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Модель представления окна добавления таблицы вида.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal class AddTableViewViewModel : IAddTableViewViewModel, INotifyPropertyChanged
{
	private CategorizedProduct? _selectedProfile;

	/// <summary>
	/// Инициализирует экземпляр объекта класса <see cref="AddTableViewViewModel"/>.
	/// </summary>
	/// <param name="clientRepository">Серверный репозиторий данных для получения метаданных семейств.</param>
	/// <param name="targetProductId">Идентификатор изделия, к которому добавляют таблицу вида.</param>
	public AddTableViewViewModel(IConcurrentClientRepository clientRepository, ModelId targetProductId)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository);

		// Products with a table view profile option in the repository form the project category.
		var projectProductsBuilder = new CategorizedProductsBuilder(Strings.ProjectProfiles);
		projectProductsBuilder.SetProducts(clientRepository.GetProductsWithTableViewProfileOptionData());

		var productCollectionBuilder = new ProjectAndStandardProductCollectionBuilder();
		// Project products and standard table view profiles are merged into one collection. The
		// target product is excluded so a product cannot be offered as its own profile.
		Profiles = productCollectionBuilder.SetProjectProducts(projectProductsBuilder)
			.SetStandardProducts<ITableViewProfile>(clientRepository)
			.SetStandardCategoryName(Strings.StandardProfiles)
			.Exclude(targetProductId)
			.Build();

		// The command can run only while a profile is selected. Its execute action does nothing
		// here.
		SelectProfile = new RelayCommand(_ => _selectedProfile is not null, _ =>
			{ });
	}

	/// <summary>
	/// Возвращает категоризированные профили видов.
	/// </summary>
	public ProjectAndStandardProductCollection Profiles { get; }

	/// <summary>
	/// Возвращает или задает выбранный профиль вида.
	/// </summary>
	public CategorizedProduct? SelectedProfile
	{
		get => _selectedProfile;
		set
		{
			// PropertyChanged is raised on every set, even when the same profile is assigned
			// again.
			_selectedProfile = value;
			OnPropertyChanged(nameof(SelectedProfile));
		}
	}

	/// <summary>
	/// Возвращает команду выбора профиля вида с кодом.
	/// </summary>
	public ICommand SelectProfile { get; }

	/// <summary>
	/// Возникает при изменении значения свойства объекта.
	/// </summary>
	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// Вызывает событие <see cref="PropertyChanged"/>.
	/// </summary>
	protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
