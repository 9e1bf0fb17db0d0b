/*
 * Runs a prompting command that adds a leader to a product instance from a leader template.
 * InvokeAsync first takes any template view id the context menu stored for this command, then has
 * the user select one entity and reads the GS markers recorded for it. It resolves that entity to
 * a product instance view representation and gathers it with the nested instances hit by those
 * markers. The template provider matches templates to those instances, the user picks an owner,
 * and the jig collects the leader points. A repository command then creates the leader; if any
 * step is cancelled or fails, the method returns without changes.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.SelectionSetReactors;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities.Jig;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.CadProjectDemo.Commands.Leaders
{
	[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_ADD_LEADER_BY_TEMPLATE",
		typeof(AddLeaderByLeaderTemplateCommandDescriptionProvider), ModalCadCommandType.Prompting)]
	internal sealed class AddLeaderByLeaderTemplateCadCommand : PromptExpectingJigCadCommand<LeaderParameters>
	{
		/// <summary>
		/// This keyword is passed to the base constructor and used as the only key in
		/// GetParametersActions. char.Parse throws unless the resource key is exactly one
		/// character.
		/// </summary>
		private static PromptKeyword SimpleKeyword { get; } =
			new PromptKeyword(char.Parse(Resources.Strings.SimpleLeaderKey), Resources.Strings.SimpleLeader);

		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly IConcurrentMenuCommandParametersManager _parametersManager;
		/// <summary>
		/// Decides CanExecute for this command; the command adds no checks of its own.
		/// </summary>
		private readonly IConcurrentNonLeaderTemplateNonDocumentationSheetProjectDocumentCommandExecutionValidator
			_validator;

		/// <summary>
		/// Supplies a leader template together with the product instances that may own it. It
		/// either asks the user to pick a template or works from one chosen beforehand.
		/// </summary>
		private readonly ILeaderTemplateWithPossibleOwnersProvider
			_leaderTemplateWithPossibleOwnersProvider;

		/// <summary>
		/// Maps selected object ids to the GS markers under the cursor; these markers narrow the
		/// selection down to nested instances.
		/// </summary>
		private readonly IConcurrentSelectedObjectGsMarkersProvider _selectedObjectGsMarkersProvider;
		private readonly IProductInstanceFromUserProvider _productInstanceFromUserProvider;


		public AddLeaderByLeaderTemplateCadCommand(IConcurrentRepositoryCommandsClient commandsClient,
			IConcurrentMenuCommandParametersManager parametersManager,
			IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
			IConcurrentNonLeaderTemplateNonDocumentationSheetProjectDocumentCommandExecutionValidator validator,
			ILeaderTemplateWithPossibleOwnersProvider leaderTemplateWithPossibleOwnersProvider,
			IConcurrentSelectedObjectGsMarkersProvider selectedObjectGsMarkersProvider,
			IProductInstanceFromUserProvider productInstanceFromUserProvider)
			: base(viewRepresentationMediatorFactory, SimpleKeyword)
		{
			Guard.ThrowIf.Argument.IsNull(productInstanceFromUserProvider,
				nameof(productInstanceFromUserProvider));
			Guard.ThrowIf.Argument.IsNull(selectedObjectGsMarkersProvider,
				nameof(selectedObjectGsMarkersProvider));
			Guard.ThrowIf.Argument.IsNull(leaderTemplateWithPossibleOwnersProvider,
				nameof(leaderTemplateWithPossibleOwnersProvider));
			Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory,
				nameof(viewRepresentationMediatorFactory));
			Guard.ThrowIf.Argument.IsNull(parametersManager,
				nameof(parametersManager));
			Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

			_commandsClient = commandsClient;
			_parametersManager = parametersManager;
			_validator = validator;
			_leaderTemplateWithPossibleOwnersProvider = leaderTemplateWithPossibleOwnersProvider;
			_selectedObjectGsMarkersProvider = selectedObjectGsMarkersProvider;
			_productInstanceFromUserProvider = productInstanceFromUserProvider;
			// The keyword-to-handler table is built here because the property is get-only; it has
			// one entry, which routes the simple leader keyword to TryGetSimpleLeaderParameters.
			GetParametersActions = new Dictionary<PromptKeyword, GetParametersDelegate>
			{
				{ SimpleKeyword, TryGetSimpleLeaderParameters }
			};
		}

		public override bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
			out string errorString) =>
			_validator.CanExecute(canExecuteParameters, out errorString);

		protected override IReadOnlyDictionary<PromptKeyword, GetParametersDelegate> GetParametersActions { get; }

		/// <summary>
		/// Builds a jig representation on the document's DWG view data entry and runs the base jig.
		/// It prompts first for the extension line point and then for the leader point, in the
		/// order given by GetDescriptions.
		/// </summary>
		private bool TryGetSimpleLeaderParameters(CadEnvironment environment,
			ProjectDocumentCommandParameters documentParameters,
			[MaybeNullWhen(false)] out LeaderParameters parameters)
		{
			LeaderJigRepresentation representation =
				new LeaderJigRepresentation(documentParameters.DwgViewDataEntry);

			return TryGetJigResult(environment, documentParameters, representation, GetDescriptions(),
				out parameters);
		}

		public override async CadTask InvokeAsync(CadCommandEnvironmentProvider provider,
			ProjectDocumentCommandParameters parameters)
		{
			Guard.ThrowIf.Argument.IsNull(provider,
				nameof(provider));
			Guard.ThrowIf.Argument.IsNull(parameters,
				nameof(parameters));

			// ViewId.Empty stands for "no template chosen beforehand" and sends
			// TryGetLeaderTemplateWithMatchingProductInstances to interactive template selection.
			ViewId leaderTemplateViewId = ViewId.Empty;

			// The context menu supplies these parameters when a template was already chosen there;
			// without them the user is asked for a template later.
			if (_parametersManager.TryPopParameters<AddLeaderByLeaderTemplateCadCommandParameters>(
					out AddLeaderByLeaderTemplateCadCommandParameters commandParameters))
			{
				leaderTemplateViewId = commandParameters.SelectedTemplateViewId;
			}

			if (!TrySelectOneAnyLevelEntityIfNotSelectedWithGsMarkers(parameters.Document, out SelectionItem item,
					out IReadOnlyList<GsMarker> gsMarkersUnderCursor))
			{
				return;
			}

			CadEnvironment environment = provider.CadEnvironment;

			// Stops unless the selection resolves to exactly one product instance view
			// representation at any nesting level.
			if (!SelectionUtils.TryGetSingleAnyLevelProductInstanceViewRepresentation(environment.OpenCadObjectService,
					item, out ProductInstanceViewRepresentation selectedViewRepresentation))
			{
				return;
			}

			ConstantList<ProductInstanceId> selectedProductInstances =
				GetSelectedNestedProductInstances(selectedViewRepresentation, gsMarkersUnderCursor);

			// A null result means no template was obtained, whether by cancellation or by a failed
			// match, and the command ends.
			LeaderWithPossibleOwners? leaderTemplateWithOption =
				await TryGetLeaderTemplateWithMatchingProductInstances(leaderTemplateViewId,
					selectedProductInstances, parameters.ViewId);

			if (leaderTemplateWithOption == null)
			{
				return;
			}

			if (!_productInstanceFromUserProvider.TryGetProductInstanceFromUser(
					leaderTemplateWithOption,
					out ProductInstanceId selectedProductInstanceId))
			{
				return;
			}

			// The jig runs only after the owner has been chosen, so cancelling it discards the
			// earlier choices and sends no repository command.
			if (!TryGetJigEntityParameters(provider.CadEnvironment, parameters, out LeaderParameters jigParameters))
			{
				return;
			}

			// ContinueOnCadThread brings execution back to the CAD thread so that
			// HandleCommandOutput can report through the InputManager.
			ICommandResult<IFallibleCommandOutput<EmptyOutput>> commandOutput = await _commandsClient.ExecuteCommandAsync(
				new AddLeaderByLeaderTemplateCommand(parameters.ViewId, selectedProductInstanceId,
					leaderTemplateWithOption.LeaderViewId,
					jigParameters.GlobalPositionParameters)).ContinueOnCadThread();

			commandOutput.HandleCommandOutput(provider.CadEnvironment.InputManager);
		}

		/// <summary>
		/// Returns the selected instance plus every nested instance containing any marker, with
		/// duplicates removed by the HashSet. Example: selected A, marker m1 hits B and C, marker
		/// m2 hits C, giving {A, B, C}. With no markers the result is just {A}. Set order is not
		/// guaranteed.
		/// </summary>
		private ConstantList<ProductInstanceId> GetSelectedNestedProductInstances(
			ProductInstanceViewRepresentation selectedViewRepresentation,
			IReadOnlyList<GsMarker> gsMarkersUnderCursor)
		{
			HashSet<ProductInstanceId> result =
				new HashSet<ProductInstanceId> { selectedViewRepresentation.Id.GetProductInstanceId() };

			foreach (GsMarker marker in gsMarkersUnderCursor)
			{
				result.AddRange(selectedViewRepresentation.GetNestedProductInstanceIdsContainingGsMarker(marker)
					.AsEnumerable());
			}

			return result.ToConstantList();
		}

		/// <summary>
		/// An empty template id means the user must pick a template. Otherwise only the template's
		/// ModelId is used to look up the owners that match the gathered instances.
		/// </summary>
		private CadTask<LeaderWithPossibleOwners?> TryGetLeaderTemplateWithMatchingProductInstances(
			ViewId selectedTemplateViewId, ConstantList<ProductInstanceId> productInstances, ViewId currentViewId)
		{
			if (selectedTemplateViewId == ViewId.Empty)
			{
				return _leaderTemplateWithPossibleOwnersProvider.TryGetLeaderTemplateWithPossibleOwnersFromUser(
					productInstances,
					currentViewId);
			}

			return _leaderTemplateWithPossibleOwnersProvider.TryGetPossibleOwnersForSelectedLeaderTemplate(
				selectedTemplateViewId.ModelId, productInstances, currentViewId);
		}

		/// <summary>
		/// The out values are set first so they are defined on the failure path. Markers stay empty
		/// when the provider has no entry for the selected id.
		/// </summary>
		private bool TrySelectOneAnyLevelEntityIfNotSelectedWithGsMarkers(CadDocumentCookie documentCookie,
			out SelectionItem selectionItem,
			out IReadOnlyList<GsMarker> gsMarkersUnderCursor)
		{
			selectionItem = default;
			gsMarkersUnderCursor = Array.Empty<GsMarker>();

			if (!documentCookie.SelectionSetManager.TrySelectOneAnyLevelEntityIfNotSelected(
					Strings.SelectObject,
					out selectionItem))
			{
				return false;
			}

			if (_selectedObjectGsMarkersProvider.GetObjectsWithGsMarkers()
				.TryGetValue(selectionItem.Id, out IReadOnlyList<GsMarker> foundGsMarkers))
			{
				gsMarkersUnderCursor = foundGsMarkers;
			}

			return true;
		}

		private static ConstantList<string> GetDescriptions() =>
			ConstantList.Create(Strings.SelectExtensionLinePoint, Strings.SelectLeaderPoint);
	}
}
