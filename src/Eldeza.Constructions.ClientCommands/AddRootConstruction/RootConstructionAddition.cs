/*
 * Adds a root construction to a product in three steps. The dialog asks the user and yields a
 * repository command, the concurrent commands client runs it, and its result is reported through
 * the modal window service and the event publisher. Apart from the injected services, no state is
 * kept between calls.
 */
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Guard;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class RootConstructionAddition : IRootConstructionAddition
{
	private readonly IAddRootConstructionDialog _dialog;
	private readonly IConcurrentRepositoryCommandsClient _commandsClient;
	private readonly IModalWindowService _modalWindowService;
	private readonly IConcurrentEventPublisher _eventPublisher;

	public RootConstructionAddition(
		IAddRootConstructionDialog dialog,
		IConcurrentRepositoryCommandsClient commandsClient,
		IModalWindowService modalWindowService,
		IConcurrentEventPublisher eventPublisher)
	{
		ThrowIf.Argument.IsNull(dialog);
		ThrowIf.Argument.IsNull(commandsClient);
		ThrowIf.Argument.IsNull(modalWindowService);
		ThrowIf.Argument.IsNull(eventPublisher);

		_dialog = dialog;
		_commandsClient = commandsClient;
		_modalWindowService = modalWindowService;
		_eventPublisher = eventPublisher;
	}

	public async Task AddAsync(ProductId productId)
	{
		// An empty product id is rejected before any dialog opens.
		ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty());

		// Cancelling the dialog or failing its pre-check ends here without running any command.
		if (!_dialog.TryAskForCommand(productId, out var command))
		{
			return;
		}

		// The command is awaited in full, so the result reported below is that of the finished
		// command.
		var commandResult = await _commandsClient.ExecuteCommandAsync(command);
		// Failures are shown in a modal window; warnings go out through the event publisher.
		commandResult.ShowFailureOrNotifyWarnings(_modalWindowService, _eventPublisher);
	}
}
