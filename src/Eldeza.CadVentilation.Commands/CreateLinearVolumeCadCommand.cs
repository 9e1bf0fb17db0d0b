/*
 * Runs an interactive command that builds a linear volume between two connection points picked by
 * the user. InvokeAsync first calls ProceedLinearVolumeCreation. That method selects two top-level
 * instances, and TryGetConnectionPoint turns each instance into ConnectionPointParameters through
 * the space connection cache. Points that are not mirrored need the user's approval in a message
 * box. When both points share a profile and their sides match, directly or swapped, the user is
 * also asked for an optional graphic for cutting and whether to add pipe properties. The collected
 * ids and choices go into one CreateLinearVolumeCommand, and its result is handed to the CAD input
 * manager.
 */
using System.Windows;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadVentilation.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.Core.Wpf;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Eldeza.Ventilation.Commands.Resources;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Strings = Eldeza.Ventilation.Commands.Resources.Strings;

namespace Eldeza.CadVentilation.Commands;

[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_CREATE_LINEAR_VOLUME",
    typeof(CreateLinearObjectCadCommandDescriptionProvider), ModalCadCommandType.None)]
public sealed class CreateLinearVolumeCadCommand : IProjectDocumentCommand
{
    /// <summary>
    /// TryGetConnectionPoint looks up an instance's drawable family ids in this cache to find the
    /// space connection point data behind them.
    /// </summary>
    private readonly IConcurrentDataCache<ISpaceConnectionPoint> _spaceConnectionDataCache;
    /// <summary>
    /// CanExecute delegates entirely to this validator, including the error text.
    /// </summary>
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IModalWindowService _modalWindowService;

    public CreateLinearVolumeCadCommand(IConcurrentRepositoryCommandsClient commandsClient,
        IModalWindowService modalWindowService, IConcurrentDataCache<ISpaceConnectionPoint> spaceConnectionDataCache,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsNull(spaceConnectionDataCache, nameof(spaceConnectionDataCache));
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

        _commandsClient = commandsClient;
        _modalWindowService = modalWindowService;
        _spaceConnectionDataCache = spaceConnectionDataCache;
        _validator = validator;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters, out string errorString)
    {
        return _validator.CanExecute(parameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider,
        ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        // Any false result ends the command with nothing sent. This covers a cancelled selection,
        // missing data, no connection point, or a misalignment the user rejects.
        if (!ProceedLinearVolumeCreation(provider.CadEnvironment, parameters, out ConnectionPointParameters firstConnectionPoint,
            out ConnectionPointParameters secondConnectionPoint,
            out ProductInstanceId firstInstanceId,
            out ProductInstanceId secondInstanceId))
        {
            return;
        }

        // The extra prompts run only when the profiles are equal and one of the two side
        // comparisons holds. With equal profiles but neither side match, both prompts are skipped.
        bool anglePipesCreationIsRequired = firstConnectionPoint.Profile == secondConnectionPoint.Profile &&
                                            (firstConnectionPoint.SideEquals(secondConnectionPoint) ||
                                             firstConnectionPoint.SwappedSideEquals(secondConnectionPoint));

        // These keep their null and false defaults when the prompts are skipped, so the repository
        // command then gets no cutting instance and no pipe-properties flag.
        ProductInstanceId? productInstanceId = null;
        bool ventilation = false;

        if (anglePipesCreationIsRequired)
        {
            // This stays null if the user ends the graphic selection without picking an instance
            // that has graphics.
            productInstanceId = TrySelectGraphicInstanceForCutting(provider.CadEnvironment, parameters);
            ventilation = TryProceedVentilationEquipmentCreating();
        }

        // The awaited result resumes through ContinueOnCadThread, and only after that is it passed
        // to the environment's input manager.
        ICommandResult<IFallibleCommandOutput<EmptyOutput>> commandResult = await _commandsClient
            .ExecuteCommandAsync(new CreateLinearVolumeCommand(firstInstanceId, secondInstanceId, productInstanceId,
                ventilation)).ContinueOnCadThread();

        commandResult.HandleCommandOutput(provider.CadEnvironment.InputManager);
    }

    /// <summary>
    /// Collects both connection points and their instance ids. It returns true only when both
    /// points exist and are either mirrored or accepted by the user.
    /// </summary>
    private bool ProceedLinearVolumeCreation(CadEnvironment environment, ProjectDocumentCommandParameters parameters,
        out ConnectionPointParameters firstConnectionPoint,
        out ConnectionPointParameters secondConnectionPoint,
        out ProductInstanceId firstInstanceId,
        out ProductInstanceId secondInstanceId)
    {
        // All outputs are set first, so every early false return leaves them at default or
        // ProductInstanceId.Empty.
        firstConnectionPoint = default;
        secondConnectionPoint = default;
        firstInstanceId = ProductInstanceId.Empty;
        secondInstanceId = ProductInstanceId.Empty;

        // Each pick must be a top-level instance whose inner single drawable family is an
        // ISpaceConnectionPoint. A failed or cancelled pick stops before the second prompt.
        if (!parameters.Document.TrySelectTopLevelInstanceEntityWithInnerSingleDrawableFamily<ISpaceConnectionPoint>(
                environment.OpenCadObjectService, Eldeza.CadVentilation.Commands.Resources.Strings.SelectFirstConnectionPoint,
                out IDataCacheEntry<IProductInstanceData> firstInstance))
        {
            return false;
        }

        if (!parameters.Document.TrySelectTopLevelInstanceEntityWithInnerSingleDrawableFamily<ISpaceConnectionPoint>(
                environment.OpenCadObjectService, Eldeza.CadVentilation.Commands.Resources.Strings.SelectSecondConnectionPoint,
                out IDataCacheEntry<IProductInstanceData> secondInstance))
        {
            return false;
        }

        // Because of short-circuiting, the second entry is not read when the first yields no data.
        if (!firstInstance.TryGetData(out IProductInstanceData firstData) ||
            !secondInstance.TryGetData(out IProductInstanceData secondData))
        {
            return false;
        }

        // An id is assigned only when its connection point is found. On a failed lookup the point
        // stays default and the id stays Empty.
        if (TryGetConnectionPoint(firstData, out firstConnectionPoint))
        {
            firstInstanceId = new ProductInstanceId(firstInstance.Id);
        }

        if (TryGetConnectionPoint(secondData, out secondConnectionPoint))
        {
            secondInstanceId = new ProductInstanceId(secondInstance.Id);
        }

        // Both points must report IsInitialized before the alignment test is made.
        if (!firstConnectionPoint.IsInitialized || !secondConnectionPoint.IsInitialized)
        {
            return false;
        }

        // Mirrored points are accepted without a prompt. Any other pair goes to the user's yes/no
        // decision.
        if (firstConnectionPoint.ArePointsMirrored(secondConnectionPoint))
        {
            return true;
        }

        return AreMisalignedPointsAccepted();
    }

    private bool AreMisalignedPointsAccepted()
    {
        // Only a Yes answer counts as acceptance. No, or closing the box, yields false and aborts
        // the command.
        MessageBoxResult result = _modalWindowService.ShowMessageBox(Eldeza.CadVentilation.Commands.Resources.Strings.ConnectionPointsAreNotAlignedUseThemAnyway,
            Eldeza.Ventilation.Commands.Resources.Strings.CreateLinearVolumeCommand, MessageBoxButton.YesNo,
            MessageBoxImage.Warning);

        return result == MessageBoxResult.Yes;
    }

    /// <summary>
    /// Returns the first drawable family of the instance whose id has a cache entry with data, and
    /// ignores any later ones. The instance's transformation is combined with that point. If no
    /// family matches, the result is false with a default point.
    /// </summary>
    private bool TryGetConnectionPoint(IProductInstanceData instance,
        out ConnectionPointParameters connectionPoint)
    {
        foreach (IDataCacheEntry<IDrawableFamilyData> dataCacheEntry in instance.DrawableFamiliesData)
        {
            if (_spaceConnectionDataCache.TryGetCacheEntry(dataCacheEntry.Id,
                out IDataCacheEntry<ISpaceConnectionPoint>? dataEntry) &&
                dataEntry.TryGetData(out ISpaceConnectionPoint? spaceConnectionPoint))
            {
                connectionPoint =
                    new ConnectionPointParameters(instance.Transformation, spaceConnectionPoint);
                return true;
            }
        }

        connectionPoint = default;
        return false;
    }

    /// <summary>
    /// Wraps the selection loop and returns null instead of an out flag when nothing with graphics
    /// was chosen.
    /// </summary>
    private ProductInstanceId? TrySelectGraphicInstanceForCutting(CadEnvironment environment,
        ProjectDocumentCommandParameters parameters)
    {
        if (!TrySelectProductInstanceWithGraphic(parameters.Document,
            environment.OpenCadObjectService, Eldeza.CadVentilation.Commands.Resources.Strings.SelectGraphicsForAutoCuttingIfNecessary,
            out ProductInstanceId productInstanceId))
        {
            return null;
        }

        return productInstanceId;
    }

    private static bool TrySelectProductInstanceWithGraphic(CadDocumentCookie document, OpenCadObjectService openService,
        string hint,
        out ProductInstanceId productInstanceId)
    {
        // The loop keeps prompting until the user picks an entity with a nested graphic view
        // representation, or until selection returns false. Picks without graphics have their
        // selection cleared, and the prompt repeats.
        while (document.TrySelectTopLevelEntityWithRepresentation(openService, hint,
            out ProductInstanceViewRepresentation? viewRepresentation))
        {
            if (viewRepresentation.HasNestedViewRepresentation<IGraphicViewRepresentation>())
            {
                productInstanceId = viewRepresentation.Id.GetProductInstanceId();

                return true;
            }

            document.ClearSelectionSet();
        }

        productInstanceId = default;

        return false;
    }

    /// <summary>
    /// A Yes answer becomes the ventilation flag passed into CreateLinearVolumeCommand. Any other
    /// result gives false.
    /// </summary>
    private bool TryProceedVentilationEquipmentCreating()
    {
        return _modalWindowService.ShowMessageBox(Eldeza.CadVentilation.Commands.Resources.Strings.AddPipeProperties,
            Strings.AddPipePropertiesCommand, MessageBoxButton.YesNo,
            MessageBoxImage.Question, MessageBoxResult.None, null) == MessageBoxResult.Yes;
    }
}
