/*
 * Implements the named CAD command that repeats selected product instances along an axis.
 * CanExecute defers to the injected validator. InvokeAsync gathers the selected objects that are
 * visible product instances, sends their ids to the repository as a RepeatAlongAxisCommand, and
 * then opens a modal property editor for the axis and parameter objects that the result returns.
 * The command stops without further action when selection fails, when the command yields no
 * output, or when the output reports failure. After each await, work resumes on the CAD thread
 * through ContinueOnCadThread, since the later steps show windows and build view models.
 */
using System.Threading.Tasks;

using Eldeza.Core.Wpf;
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadCommands.Attributes;
using Prisarix.CadInterop.Services;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Eldeza.CadViewEntities;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadCommands.Common;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Editor.Basic.Events.TraceAxis;
using Eldeza.CadProjectDemo.Commands.Resources;

using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.StructLinq;

namespace Eldeza.CadProjectDemo.Commands
{
    /// <summary>
    /// The command name here is the id that RepeatAlongAxisCadCommandBuilder puts on its context
    /// menu entry, so the two strings must stay equal.
    /// </summary>
    [ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_REPEAT_ALONG_AXIS", typeof(RepeatAlongAxisCommandDescriptionProvider), ModalCadCommandType.Named)]
    internal sealed class RepeatAlongAxisCadCommand : IProjectDocumentCommand
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly Container.IAsyncLifetime _lifetime;
        private readonly IModalWindowService _modalWindowService;
        /// <summary>
        /// Creates the property grid view model bound to a given lifetime; one is made per
        /// invocation, under a nested lifetime of _lifetime.
        /// </summary>
        private readonly
            Eldeza.Container.IFactory<
                IConcurrentDisplaySpecificPropertyGridViewModel> _repeatAlongAxisViewModelFactory;
        private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

        public RepeatAlongAxisCadCommand(
            IConcurrentRepositoryCommandsClient commandsClient,
            Container.IAsyncLifetime lifetime,
            IModalWindowService modalWindowService,
            Eldeza.Container.IFactory<IConcurrentDisplaySpecificPropertyGridViewModel>
                repeatAlongAxisViewModelFactory,
            IConcurrentModelProjectDocumentCommandExecutionValidator validator)
        {
            // A null dependency throws here, at construction, instead of failing later inside
            // InvokeAsync.
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(repeatAlongAxisViewModelFactory, nameof(repeatAlongAxisViewModelFactory));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

            _commandsClient = commandsClient;
            _lifetime = lifetime;
            _modalWindowService = modalWindowService;
            _repeatAlongAxisViewModelFactory = repeatAlongAxisViewModelFactory;
            _validator = validator;
        }

        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
        {
            return _validator.CanExecute(canExecuteParameters, out errorString);
        }

        public async CadTask InvokeAsync(
            CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            // If nothing is selected, the user is asked with the given prompt; if no selection is
            // obtained, the command ends before anything is sent.
            if (!parameters.Document.SelectionSetManager.TrySelectTopLevelEntitiesIfNotSelected(
                Strings.SelectOneOrMoreObjects, out SelectedObjectIdsCollection selectedObjectIds))
            {
                return;
            }

            ConstantSet<ProductInstanceId>.Builder productInstanceIds =
                ConstantSet.CreateBuilder<ProductInstanceId>();

            // Objects that fail to open as SpaceRigidViewEntity, or that are not instances of a
            // visible product, are skipped; if every object is skipped, the command is still sent
            // with an empty id collection.
            foreach (ObjectId objectId in selectedObjectIds)
            {
                CadEnvironment environment = provider.CadEnvironment;
                OpenCadObjectService openCadObjectService = environment.OpenCadObjectService;

                // The object is opened read-only, and the cookie made from it just after is a
                // using declaration, so it is disposed at the end of each iteration, including
                // when the product check continues the loop.
                if (!openCadObjectService.TryOpen(objectId, OpenMode.ForRead, out SpaceRigidViewEntity entity))
                {
                    continue;
                }

                using CadObjectCookie<SpaceRigidViewEntity> entityCookie = entity.ToCookie();

                if (!entity.IsEntityAnInstanceOfVisibleProduct(out ProductInstanceViewRepresentation productInstance))
                {
                    continue;
                }

                ProductInstanceOrFamilyId productId = productInstance.Id;
                productInstanceIds.Add(productId.GetProductInstanceId());
            }

            // The result is awaited and typed, and the command carries the document's product id,
            // the collected instance ids and the active view id; MoveToConstant consumes the
            // builder.
            ICommandResult<RepeatAlongAxisCommandResult> result =
                await _commandsClient.ExecuteCommandAsync(
                    new RepeatAlongAxisCommand(parameters.ProductId, productInstanceIds.MoveToConstant(),
                        parameters.ViewId)).ContinueOnCadThread();

            if (!result.TryGetOutput(out RepeatAlongAxisCommandResult output))
            {
                return;
            }

            // The message is shown before the success check, so an error text is displayed even
            // when IsSuccessful is true.
            if (!string.IsNullOrEmpty(output.ErrorMessage))
            {
                _modalWindowService.ShowMessageBox(output.ErrorMessage);
            }

            if (!output.IsSuccessful)
            {
                return;
            }

            // The nested lifetime owns the view model created from it and is disposed
            // asynchronously when the block ends, which is after the modal dialog call returns.
            Container.IAsyncNestedLifetime localLifetime =
                _lifetime.CreateAsyncLifetime();

            await using (localLifetime.ConfigureAwait(false))
            {
                IConcurrentDisplaySpecificPropertyGridViewModel viewModel =
                    _repeatAlongAxisViewModelFactory.Create(localLifetime);

                // Each returned family entry becomes one SelectionSetTuple holding two untyped
                // ids, its axis id and its parameters id, and the tuples are collected into a hash
                // set for the view model to describe.
                await viewModel.CreateNewObjectDescriptionFromIdsAsync(
                    output.FamilyIds.Select(ids => new SelectionSetTuple(ConstantSet.Create<InstanceId>(ids.AxisId.AsUntyped(), ids.RepeatAlongAxisParameters.AsUntyped())))
                        .ToHashSet()).ContinueOnCadThread();

                SpecificPropertyGridEditor editor = new SpecificPropertyGridEditor(viewModel,
                    Strings.RepeatAlongAxisEditor);

                _modalWindowService.ShowDialogOnOwner(editor);
            }
        }
    }
}
