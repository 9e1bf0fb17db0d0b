/*
 * An interactive CAD command that adds a leader to the current view, optionally bound to a product
 * instance. InvokeAsync first asks the user to pick a product instance and lets them skip it. It
 * then runs a jig whose representation depends on the keyword the user picks: simple, multiline or
 * slope. Each keyword is mapped to a handler that builds its jig representation and collects the
 * two points named by GetDescriptions. The view id, the jig's global position, the bound instance
 * id and the leader type are sent to the repository as an AddLeaderCommand. The injected validator
 * alone decides whether the command may run.
 */
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadViewDocuments;

namespace Eldeza.CadProjectDemo.Commands.Leaders;

/// <inheritdoc cref="PromptExpectingJigCadCommand{TJigParameters}" />
[Eldeza.CadCommands.Attributes.ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_ADD_LEADER", typeof(CommandDescriptionProviders.AddLeaderCommandDescriptionProvider), Prisarix.CadInterop.Commands.ModalCadCommandType.Modal)]
internal sealed class AddLeaderCadCommand : PromptExpectingJigCadCommand<Eldeza.ModelsRepository.BasicData.LeaderParameters>
{
    /// <summary>
    ///     <inheritdoc cref="Prisarix.CadInterop.Jiging.PromptKeyword" path="/summary" />
    /// </summary>
    private static readonly Prisarix.CadInterop.Jiging.PromptKeyword SimpleKeyword =
        new(
            char.Parse(Eldeza.CadProjectDemo.Commands.Resources.Strings.SimpleLeaderKey),
            Eldeza.CadProjectDemo.Commands.Resources.Strings.SimpleLeader
        );

    /// <summary>
    ///     <inheritdoc cref="Prisarix.CadInterop.Jiging.PromptKeyword" path="/summary" />
    /// </summary>
    private static readonly Prisarix.CadInterop.Jiging.PromptKeyword MultilineKeyword =
        new(
            char.Parse(Eldeza.CadProjectDemo.Commands.Resources.Strings.MultilineLeaderKey),
            Eldeza.CadProjectDemo.Commands.Resources.Strings.MultilineLeader
        );

    /// <summary>
    ///     <inheritdoc cref="Prisarix.CadInterop.Jiging.PromptKeyword" path="/summary" />
    /// </summary>
    private static readonly Prisarix.CadInterop.Jiging.PromptKeyword SlopeKeyword =
        new(
            char.Parse(Eldeza.CadProjectDemo.Commands.Resources.Strings.SlopeLeaderKey),
            Eldeza.CadProjectDemo.Commands.Resources.Strings.SlopeLeader
        );

    /// <summary>
    /// Receives the finished AddLeaderCommand.
    /// </summary>
    private readonly Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient _commandsClient;

    /// <summary>
    /// Decides whether the command can run; CanExecute passes everything to it, including the error
    /// text.
    /// </summary>
    private readonly Eldeza.CadCommands.ExecutionValidator.IConcurrentNonLeaderTemplateNonDocumentationSheetProjectDocumentCommandExecutionValidator _executionValidator;

    public AddLeaderCadCommand(Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient commandsClient,
                               Eldeza.CadViewEntities.TemporaryEntity.IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
                               Eldeza.CadCommands.ExecutionValidator.IConcurrentNonLeaderTemplateNonDocumentationSheetProjectDocumentCommandExecutionValidator executionValidator)
        : base(viewRepresentationMediatorFactory, SimpleKeyword)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory);
        Guard.ThrowIf.Argument.IsNull(executionValidator);

        _commandsClient = commandsClient;
        _executionValidator = executionValidator;
        // Set here rather than in an initializer because the values are delegates bound to this
        // instance. The keys are the same static keyword instances, and SimpleKeyword is also the
        // one passed to the base constructor.
        GetParametersActions = new System.Collections.Generic.Dictionary<Prisarix.CadInterop.Jiging.PromptKeyword, GetParametersDelegate>
        {
            { SimpleKeyword, this.TryGetSimpleLeaderParameters },
            { MultilineKeyword, this.TryGetMultilineLeaderParameters },
            { SlopeKeyword, this.TryGetSlopeLeaderParameters }
        };
    }

    /// <inheritdoc />
    protected override System.Collections.Generic.IReadOnlyDictionary<Prisarix.CadInterop.Jiging.PromptKeyword, GetParametersDelegate> GetParametersActions { get; }

    /// <inheritdoc />
    public override bool CanExecute(Eldeza.CadCommands.ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
    {
        // This command adds no rules of its own on top of the validator.
        return _executionValidator.CanExecute(canExecuteParameters, out errorString);
    }

    /// <inheritdoc />
    public override Eldeza.CadPlatform.Tasks.CadTask InvokeAsync(Eldeza.CadCommands.CadCommandEnvironmentProvider provider, Eldeza.CadCommands.ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);

        Eldeza.ModelsRepository.DataProvider.ProductInstanceId boundInstanceId;
        // Repeats while the user picks something that does not resolve to exactly one product
        // instance. Declining the pick returns true with an empty id, so the loop stops and the
        // leader is created unbound.
        while (!TryGetBoundInstanceId(provider.CadEnvironment, parameters, out boundInstanceId))
        {
            // The bad pick is cleared so that the next pass prompts again instead of reusing it.
            parameters.Document.ClearSelectionSet();
        }

        // If the jig is cancelled or fails, nothing is sent and the command simply ends.
        if (!TryGetJigEntityParameters(provider.CadEnvironment, parameters, out var jigParameters))
        {
            return Eldeza.CadPlatform.Tasks.CadTask.CompletedTask;
        }

        var command = new Eldeza.Editor.Basic.Events.Leaders.AddLeaderCommand(
            parameters.ViewId,
            jigParameters.GlobalPositionParameters,
            boundInstanceId,
            jigParameters.Type);

        // The command is sent without awaiting a result, so any repository outcome is not reported
        // back to the user here.
        _commandsClient.SendCommand(command);
        return Eldeza.CadPlatform.Tasks.CadTask.CompletedTask;
    }

    private bool TryGetSimpleLeaderParameters(
        Eldeza.CadPlatform.CadEnvironment environment,
        Eldeza.CadCommands.ProjectDocumentCommandParameters documentParameters,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.ModelsRepository.BasicData.LeaderParameters parameters)
    {
        // The three handlers differ only in the jig representation class. All of them use the same
        // view entry and the same two prompts.
        var jigRepresentation = new Eldeza.CadViewEntities.Jig.LeaderJigRepresentation(documentParameters.DwgViewDataEntry);
        return this.TryGetJigResult(environment, documentParameters, jigRepresentation, GetDescriptions(), out parameters);
    }

    private bool TryGetMultilineLeaderParameters(
        Eldeza.CadPlatform.CadEnvironment environment,
        Eldeza.CadCommands.ProjectDocumentCommandParameters documentParameters,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.ModelsRepository.BasicData.LeaderParameters parameters)
    {
        var jigRepresentation = new Eldeza.CadViewEntities.Jig.MultilineLeaderJigRepresentation(documentParameters.DwgViewDataEntry);
        return this.TryGetJigResult(environment, documentParameters, jigRepresentation, GetDescriptions(), out parameters);
    }

    private bool TryGetSlopeLeaderParameters(
        Eldeza.CadPlatform.CadEnvironment environment,
        Eldeza.CadCommands.ProjectDocumentCommandParameters documentParameters,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.ModelsRepository.BasicData.LeaderParameters parameters)
    {
        var jigRepresentation = new Eldeza.CadViewEntities.Jig.SlopeLeaderJigRepresentation(documentParameters.DwgViewDataEntry);
        return this.TryGetJigResult(environment, documentParameters, jigRepresentation, GetDescriptions(), out parameters);
    }

    private Prisarix.Collections.WriteProtected.Constant.List.ConstantList<string> GetDescriptions()
    {
        // There are two prompts, in order: the extension line point first, then the leader point.
        // Only the first one goes through AddConjunctionToDescription.
        return Prisarix.Collections.WriteProtected.Constant.List.ConstantList.Create(
            this.AddConjunctionToDescription(Eldeza.CadProjectDemo.Commands.Resources.Strings.SelectExtensionLinePoint),
            Eldeza.CadProjectDemo.Commands.Resources.Strings.SelectLeaderPoint);
    }

    private bool TryGetBoundInstanceId(
        Eldeza.CadPlatform.CadEnvironment environment,
        Eldeza.CadCommands.ProjectDocumentCommandParameters parameters,
        out Eldeza.ModelsRepository.DataProvider.ProductInstanceId boundInstanceId)
    {
        Prisarix.CadInterop.Objects.Primitives.SelectionItem selectionItem = default;

        if (!parameters.Document.SelectionSetManager.TrySelectOneAnyLevelEntityIfNotSelected(
                Eldeza.CadProjectDemo.Commands.Resources.Strings.SelectProductInstanceToBindLeader,
                out selectionItem))
        {
            // No selection is not an error: the caller gets true with ProductInstanceId.Empty and
            // adds an unbound leader.
            boundInstanceId = Eldeza.ModelsRepository.DataProvider.ProductInstanceId.Empty;
            return true;
        }

        boundInstanceId = default;
        if (!Eldeza.CadCommands.Utils.SelectionUtils.TryGetSingleAnyLevelProductInstanceId(
                environment.OpenCadObjectService,
                selectionItem,
                out boundInstanceId))
        {
            // Returning false makes the caller clear the selection and prompt again.
            return false;
        }

        return true;
    }
}
