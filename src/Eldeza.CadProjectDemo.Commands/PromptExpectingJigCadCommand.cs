/*
 * Base for CAD commands that let the user drag a temporary entity through a series of picked
 * points while offering prompt keywords that switch between input modes. Each keyword maps to a
 * delegate in GetParametersActions, and TryGetJigEntityParameters runs the delegate for the
 * current keyword. A delegate built on TryGetJigResult acquires the points, updates the
 * representation as the cursor moves and builds the result. A keyword answer in TryGetJigResult
 * changes the current keyword and fails, so the loop reruns in the new mode. The two fields carry
 * this state between these calls and across invocations on the same instance.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Common;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Jiging;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Jig;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Defines a base class for a jig command that combines showing user entity dragging and prompt expecting.
/// </summary>
public abstract class PromptExpectingJigCadCommand<T> : IProjectDocumentCommand
{
    protected delegate bool GetParametersDelegate(CadEnvironment environment,
        ProjectDocumentCommandParameters documentParameters, [MaybeNullWhen(false)] out T parameters);

    private readonly IConcurrentTemporaryViewRepresentationMediatorFactory _viewRepresentationMediatorFactory;

    /// <summary>
    /// Key into GetParametersActions for the active input mode. It starts as the constructor's
    /// default keyword, which must be a key there or TryGetJigEntityParameters throws.
    /// </summary>
    private PromptKeyword _currentPromptKeyword;
    /// <summary>
    /// Result of the most recent point acquisition. It stops the retry loop on Cancel, and when it
    /// is Keyword it suppresses both the keyword offers and the conjunction in prompts.
    /// </summary>
    private DragStatus _lastDragStatus;

    protected abstract IReadOnlyDictionary<PromptKeyword, GetParametersDelegate> GetParametersActions { get; }

    protected PromptExpectingJigCadCommand(
        IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
        PromptKeyword defaultKeyword)
    {
        Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory);
        Guard.ThrowIf.Argument.IsNull(defaultKeyword);

        _viewRepresentationMediatorFactory = viewRepresentationMediatorFactory;
        _currentPromptKeyword              = defaultKeyword;
    }

    /// <inheritdoc/>
    public abstract CadTask InvokeAsync(CadCommandEnvironmentProvider environment,
        ProjectDocumentCommandParameters parameters);

    /// <inheritdoc/>
    public abstract bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
        out string errorString);

    /// <summary>
    /// Dynamically draws jig entity and retrieves prompt invocation parameters.
    /// </summary>
    /// <param name="environment">The cad command environment.</param>
    /// <param name="documentParameters">The document parameters.</param>
    /// <param name="parameters">The prompt invocation parameters.</param>
    /// <returns>A value indicating whether method is successfully completed.</returns>
    protected bool TryGetJigEntityParameters(CadEnvironment environment,
        ProjectDocumentCommandParameters documentParameters, [MaybeNullWhen(false)] out T parameters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(documentParameters);

        parameters = default;

        bool succeeded;

        do
        {
            if (GetParametersActions.TryGetValue(_currentPromptKeyword, out GetParametersDelegate? action) is false)
            {
                throw new KeyNotFoundException($"Key {_currentPromptKeyword} not found");
            }

            // The loop repeats failed attempts until one succeeds or the last drag was cancelled.
            // For example, choosing a keyword fails the current attempt, and the next pass runs
            // that keyword's delegate.
            succeeded = action(environment, documentParameters, out parameters);
        } while (_lastDragStatus != DragStatus.Cancel && succeeded is false);

        return succeeded;
    }

    /// <summary>
    /// Dynamically draws jig entity and retrieves results.
    /// </summary>
    /// <param name="environment">The cad command environment.</param>
    /// <param name="documentParameters">The document parameters.</param>
    /// <param name="representation">The jig view representation.</param>
    /// <param name="descriptions">The collection of user prompt descriptions.</param>
    /// <param name="parameters">The prompt invocation parameters.</param>
    /// <returns>A value indicating whether method is successfully completed.</returns>
    protected bool TryGetJigResult(CadEnvironment environment, ProjectDocumentCommandParameters documentParameters,
        JigRepresentationBase<T> representation, ReadOnlyList<string> descriptions,
        [MaybeNullWhen(false)] out T parameters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized);
        Guard.ThrowIf.Argument.IsStructNotInitialized(descriptions.IsValid);
        Guard.ThrowIf.Argument.IsNull(documentParameters);
        Guard.ThrowIf.Argument.IsNull(representation);

        parameters = default;

        var mediator = _viewRepresentationMediatorFactory.Create(representation);
        var databaseProvider = new PredefinedDatabaseProvider(documentParameters.Document.Database);

        // One description is required per expected point, because descriptions[index] supplies the
        // prompt for each point.
        Guard.ThrowIf.Precondition.Failed(descriptions.Count == representation.ExpectedPointsCount,
            $"Invalide descriptions count {descriptions.Count}. Descriptions count must be equal {representation.ExpectedPointsCount}");

        using var spaceJig = environment.JigFactory.Create<JigSpaceViewEntity>();

        for (var index = 0; index < representation.ExpectedPointsCount; index++)
        {
            // Keywords are offered only with the first point; later points in the same attempt
            // take plain input.
            IReadOnlyList<PromptKeyword> promptKeywords = index == 0
                ? GetPromptKeywords()
                : Array.Empty<PromptKeyword>();

            DragResult result = spaceJig.AcquirePoint(documentParameters.Document,
                documentParameters.DwgViewDataEntry.GetDwgScaleOrDefault(),
                new DragPrompt(descriptions[index], promptKeywords), JigCursorType.Crosshair, UserInputControls.UseBasePoint,
                (entity, position3D, _) =>
                {
                    entity.SetupEntityIfNeeded(databaseProvider, mediator);

                    // Replaces the point at this index if one exists and otherwise inserts it.
                    // When points 0 to index-1 are already present, the insert appends, and later
                    // drag updates overwrite it with the live cursor position.
                    if (representation.Points.Count > index)
                    {
                        representation.Points[index] = position3D;
                    }
                    else
                    {
                        representation.Points.Insert(index, position3D);
                    }
                }, out _, out _);

            _lastDragStatus = result.DragStatus;

            switch (_lastDragStatus)
            {
                // Cancel ends this attempt and, through _lastDragStatus, also ends the loop in
                // TryGetJigEntityParameters.
                case DragStatus.Cancel:
                    return false;

                // A keyword switches the input mode; returning false makes
                // TryGetJigEntityParameters run the delegate for the new keyword.
                case DragStatus.Keyword:
                    Guard.ThrowIf.Field.IsNull(result.PromptKeyword);

                    _currentPromptKeyword = result.PromptKeyword;
                    
                    return false;
            }
        }

        // All points have been acquired; the representation decides whether they form a valid
        // result, and a failure is reported on the command line.
        if (representation.TryGetJigResult(out parameters) is false)
        {
            environment.InputManager.Print(Strings.UnableToBuildConnectionPointByThisPoints);

            return false;
        }

        return true;
    }

    private IReadOnlyList<PromptKeyword> GetPromptKeywords()
    {
        // Right after a keyword choice, no further keywords are offered.
        if (_lastDragStatus == DragStatus.Keyword)
        {
            return Array.Empty<PromptKeyword>();
        }

        // Otherwise it offers every registered keyword except the active one; with keys A, B and C
        // and A active, it returns B and C.
        return GetParametersActions.Keys.Where(item => item.Equals(_currentPromptKeyword) is false).ToList();
    }

    protected string AddConjunctionToDescription(string description)
    {
        Guard.ThrowIf.Argument.IsNull(description);

        // Mirrors GetPromptKeywords: the conjunction is added only when the last drag was not a
        // keyword. For example, description D becomes D, a space, the localized Or text and a
        // trailing space.
        if (_lastDragStatus != DragStatus.Keyword)
        {
            return $"{description} {Strings.Or} ";
        }

        return description;
    }
}
