/*
 * Resets the user-defined layer on selected product instances by sending a reset command to the
 * repository. InvokeAsync uses the current selection or asks for one. It keeps only view
 * representations whose layer can be overridden, and publishes a warning when some selected
 * objects were dropped. It then sends one command carrying the view id and the product instance
 * ids that remain. If no selection is obtained or nothing survives filtering, it prints a message
 * and returns without sending.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Editor.Basic.Events.Layers;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Notification;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.StructLinq.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using System;

namespace Eldeza.CadProjectDemo.Commands.Layers;

/// <summary>
/// The command name matches the reset entry built by the layer context-menu builder.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_RESET_LAYER", typeof(ResetProductInstancesLayerCommandDescriptionProvider), ModalCadCommandType.CadCommand)]
internal sealed class ResetProductInstancesLayerCadCommand : IProjectDocumentCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ResetProductInstancesLayerCadCommand(IConcurrentRepositoryCommandsClient commandsClient, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _commandsClient = commandsClient;
        _eventPublisher = eventPublisher;
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // A false result prints a message and ends the command before any repository call.
        if (!parameters.Document.SelectionSetManager.TrySelectAnyLevelEntitiesIfNotSelected(Strings.SelectProductInstanceToResetLayer, out SelectionSet selectionSet))
        {
            provider.CadEnvironment.InputManager.Print(Strings.ProductInstanceMustBeSelected);
            return CadTask.CompletedTask;
        }

        // Selected objects that are not view representations with an overridable layer are
        // removed; if none remain, the same message is printed.
        if (!SelectionUtils.TryFilterAnyLevelViewRepresentations(provider.CadEnvironment.OpenCadObjectService, selectionSet, out FilteredSelectionResult<IViewRepresentationWithOverridableLayer> filteredSelectionResult))
        {
            provider.CadEnvironment.InputManager.Print(Strings.ProductInstanceMustBeSelected);
            return CadTask.CompletedTask;
        }

        // A partly usable selection still proceeds: the warning is published and the remaining
        // items are reset.
        if (filteredSelectionResult.SomeItemsWereIgnored)
        {
            _eventPublisher.PublishNotification(Strings.UnableToResetLayerOfSomeSelectedObjects, NotificationLevel.Warning);
        }

        // Each representation id is mapped to its product instance id, and the command is scoped
        // to the view given by parameters.ViewId.
        var command = new ResetProductInstancesLayerCommand(parameters.ViewId, (from rep in filteredSelectionResult.FilteredViewRepresentations select rep.Id.GetProductInstanceId()).ToConstantList());

        // Whatever SendCommand returns is discarded, and the method then reports completion at
        // once with a completed task.
        _commandsClient.SendCommand<EmptyOutput>(command);

        return CadTask.CompletedTask;
    }

    /// <summary>
    /// Always reports the command as executable with an empty error string; the selection checks
    /// happen only in InvokeAsync.
    /// </summary>
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out String errorString)
    {
        errorString = String.Empty;
        return true;
    }
}
