/*
 * Abstract base for jig-driven commands that capture the geometry of a connection point. The shape
 * is a circle by one point, a rectangle or circle by three points, or an ellipse built from a
 * center or from an axis. Each protected TryGet method guards its arguments, builds an ordered
 * prompt list and creates a shape-specific jig representation over the document's
 * DwgViewDataEntry. It hands these to the inherited TryGetJigResult and returns that call's
 * boolean and ConnectionPointParameters unchanged. Execution permission comes entirely from the
 * injected validator, and the default keyword goes to the base jig command.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities.Jig;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Jiging;

namespace Eldeza.CadProjectDemo.Commands;

public abstract class ConnectionPointCommandBase : PromptExpectingJigCadCommand<ConnectionPointParameters>
{
    /// <summary>
    /// The only input to CanExecute; it is set once in the constructor and never replaced.
    /// </summary>
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

    /// <summary>
    /// The factory and the default keyword are passed to the base jig command; a null value for any
    /// of the three arguments throws.
    /// </summary>
    protected ConnectionPointCommandBase(
        IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
        PromptKeyword defaultKeyword,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
        : base(viewRepresentationMediatorFactory, defaultKeyword)
    {
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsNull(defaultKeyword, nameof(defaultKeyword));
        Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory, nameof(viewRepresentationMediatorFactory));

        _validator = validator;
    }

    /// <summary>
    /// Both the verdict and the error text come from the validator unchanged.
    /// </summary>
    public override bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
        out string errorString) =>
        _validator.CanExecute(canExecuteParameters, out errorString);

    /// <summary>
    /// Asks for a single point, so the prompt list has one entry; success and the out parameters
    /// are whatever TryGetJigResult reports.
    /// </summary>
    protected bool TryGetCircleByPoint(CadEnvironment environment,
        ProjectDocumentCommandParameters documentParameters, out ConnectionPointParameters parameters)
    {
        // CadEnvironment is a struct and cannot be null, so the guard checks its IsInitialized
        // flag instead; a default instance throws here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(documentParameters, nameof(documentParameters));

        // Only the first prompt goes through AddConjunctionToDescription; every TryGet method
        // treats its first prompt this way and leaves the rest as plain resource text.
        ConstantList<string> prompts = ConstantList.Create(
            AddConjunctionToDescription(Resources.Strings.SelectInsertionPoint));
        CircleByPointConnectionPointJigRepresentation viewRepresentation = new(documentParameters.DwgViewDataEntry);

        return TryGetJigResult(environment, documentParameters, viewRepresentation, prompts, out parameters);
    }

    protected bool TryGetRectangleByThreePoint(CadEnvironment environment,
        ProjectDocumentCommandParameters documentParameters, out ConnectionPointParameters parameters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(documentParameters, nameof(documentParameters));

        // Three prompts in order: the first rectangle point gets the conjunction, then the second
        // and third points follow.
        ConstantList<string> prompts = ConstantList.Create(
            AddConjunctionToDescription(Resources.Strings.SelectFirstRectanglePoint),
            Resources.Strings.SelectSecondPoint,
            Resources.Strings.SelectThirdPoint);
        RectangleConnectionPointJigRepresentation viewRepresentation = new(documentParameters.DwgViewDataEntry);

        return TryGetJigResult(environment, documentParameters, viewRepresentation, prompts, out parameters);
    }

    protected bool TryGetCircleByThreePoint(CadEnvironment environment,
        ProjectDocumentCommandParameters documentParameters, out ConnectionPointParameters parameters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(documentParameters, nameof(documentParameters));

        // This uses the same three-prompt layout as the rectangle, but the first prompt names a
        // circle point and a CircleConnectionPointJigRepresentation is used instead.
        ConstantList<string> prompts = ConstantList.Create(
            AddConjunctionToDescription(Resources.Strings.SelectFirstCirclePoint),
            Resources.Strings.SelectSecondPoint,
            Resources.Strings.SelectThirdPoint);
        CircleConnectionPointJigRepresentation viewRepresentation = new(documentParameters.DwgViewDataEntry);

        return TryGetJigResult(environment, documentParameters, viewRepresentation, prompts, out parameters);
    }

    protected bool TryGetEllipseByCenterAndHalfAxis(CadEnvironment environment,
        ProjectDocumentCommandParameters documentParameters, out ConnectionPointParameters parameters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(documentParameters, nameof(documentParameters));

        // The ellipse center comes first, then two half-axis prompts distinguished by the numbers
        // 1 and 2 passed to SelectHalfAxisPoint.
        ConstantList<string> prompts = ConstantList.Create(
            AddConjunctionToDescription(Resources.Strings.SelectEllipseCenter),
            Resources.Strings.SelectHalfAxisPoint(1),
            Resources.Strings.SelectHalfAxisPoint(2));
        EllipseByCenterAndHalfAxisConnectionPointJigRepresentation viewRepresentation = new(documentParameters.DwgViewDataEntry);

        return TryGetJigResult(environment, documentParameters, viewRepresentation, prompts, out parameters);
    }

    protected bool TryGetEllipseByAxisAndHalfAxis(CadEnvironment environment,
        ProjectDocumentCommandParameters documentParameters, out ConnectionPointParameters parameters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(documentParameters, nameof(documentParameters));

        // The two axis prompts are numbered 1 and 2, and the half-axis prompt receives
        // string.Empty rather than a number.
        ConstantList<string> prompts = ConstantList.Create(
            AddConjunctionToDescription(Resources.Strings.SelectEllipseAxisPoint(1)),
            Resources.Strings.SelectEllipseAxisPoint(2),
            Resources.Strings.SelectHalfAxisPoint(string.Empty));
        EllipseByAxisAndHalfAxisConnectionPointJigRepresentation viewRepresentation = new(documentParameters.DwgViewDataEntry);

        return TryGetJigResult(environment, documentParameters, viewRepresentation, prompts, out parameters);
    }
}
