/*
 * Opens a modal editor for a table view profile identified only by its id. First, the current
 * family facade data is fetched through a repository command and stored in the shared
 * actual-facades holder, with an empty dictionary used if the fetch fails. A view model is then
 * created from the profile id inside a nested lifetime and shown in a dialog. The holder is reset
 * in a finally block after the dialog call returns or throws.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TableView.Visualization;
using Eldeza.Editor.Basic.Events;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Project;
using Dict = Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<
	Eldeza.ModelsRepository.DataProvider.FamilyFacadeId, Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>;
using Eldeza.TableView.Visualization.ViewModels;
using System.Runtime.CompilerServices;

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class EditTableViewProfileHandler: IEditTableViewProfileHandler
{
	private readonly IModalWindowService _windowService;
	private readonly IFactory<ProductId, IConcurrentEditTableViewProfileViewModel> _profileViewModelFactory;
	private readonly IAsyncLifetime _lifetime;
	private readonly IConcurrentRepositoryCommandsClient _commandsClient;
	private readonly IConcurrentActualFamilyFacadesDataHolder _actualFamilyFacadesDataHolder;
	private readonly IConcurrentEventPublisher _eventPublisher;

	public EditTableViewProfileHandler(IModalWindowService windowService,
		IFactory<ProductId, IConcurrentEditTableViewProfileViewModel> profileViewModelFactory, 
		IAsyncLifetime lifetime, 
		IConcurrentActualFamilyFacadesDataHolder actualFamilyFacadesDataHolder, 
		IConcurrentRepositoryCommandsClient commandsClient, 
		IConcurrentEventPublisher eventPublisher)
	{
		Guard.ThrowIf.Argument.IsNull(eventPublisher);
		Guard.ThrowIf.Argument.IsNull(commandsClient);
		Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesDataHolder);
		Guard.ThrowIf.Argument.IsNull(lifetime);
		Guard.ThrowIf.Argument.IsNull(profileViewModelFactory);
		Guard.ThrowIf.Argument.IsNull(windowService);
		_windowService = windowService;
		_profileViewModelFactory = profileViewModelFactory;
		_lifetime = lifetime;
		_actualFamilyFacadesDataHolder = actualFamilyFacadesDataHolder;
		_commandsClient = commandsClient;
		_eventPublisher = eventPublisher;
	}

	public bool CanExecute(ProductItem item)
	{
		Guard.ThrowIf.Argument.IsNull(item);

		return item.Category.Equals(BuiltInCategories.TableViewsProfiles);
	}

	/// <summary>
	/// The editor opens even when facade data fails to load. In that case the actual facade data
	/// is empty while it is open and no error notification is published.
	/// </summary>
	public async Task ExecuteAsync(ProductId templateId)
	{
		// Stays null when the facade command fails, which selects the empty fallback below.
		Dict? facadeDatas = null;
		var actualFacadesResult = await _commandsClient.ExecuteCommandAsync(new GetActualFamilyFacadeDatasCommand()).ConfigureAwait(true);
		// TryGetOutput discards any errors, so a failed fetch is silent here.
		if (actualFacadesResult.TryGetOutput(out var datas))
		{
			facadeDatas = datas;
		}

		// The editor's filter texts read the facade data fetched here while its window is open.
		_actualFamilyFacadesDataHolder.SetData(new ActualFamilyFacadesData(facadeDatas ?? Dict.Empty));
		try
		{
			await using (var lifetime = _lifetime.CreateAsyncLifetime())
			{
				// No profile is fetched by this handler; the factory receives only the id.
				var viewModel = _profileViewModelFactory.Create(lifetime, templateId);
				var window = new EditTableViewProfileWindow(viewModel);
				_windowService.ShowDialogOnOwner(window);
			}
		}
		finally
		{
			// Runs after the lifetime has been disposed, so the facade data stays available until
			// the view model's lifetime has ended.
			_actualFamilyFacadesDataHolder.ResetData();
		}
	}
}
