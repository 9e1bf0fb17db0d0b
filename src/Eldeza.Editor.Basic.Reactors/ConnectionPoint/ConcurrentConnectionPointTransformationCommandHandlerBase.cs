/*
 * Abstract command handler that applies a transformation to a connection point's graphic
 * placement, working through a concurrent repository with a default-mode transaction. TryExecute
 * finds the product instance, checks that it belongs to the space connection point family, and
 * reads the stored transformation matrix value of its graphic model. It then branches on how that
 * value is expressed. A constant is rewritten through the editable facade, a delegate value is
 * replaced by a formula, and a formula has its expression rewritten. Derived classes supply the
 * actual transformation for each of the three forms through the abstract methods.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using static Prisarix.Common.Guard.ThrowIf;

namespace Eldeza.Editor.Basic.Reactors.ConnectionPoint;

/// <summary>
/// Командный обработчик выполнения транформации графического отображения точки присоединения в параллельном режиме.
/// </summary>
/// <typeparam name="TCommand">Тип команды, содержащей сведения о трансформации.</typeparam>
internal abstract class ConcurrentConnectionPointTransformationCommandHandlerBase<TCommand>
	: ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, TCommand>
	where TCommand : Editor.Basic.Events.ConnectionPoint.IConnectionPointTransformationCommand
{
	/// <summary>
	/// Passed to TransformDelegateValue as the expression text in place of the delegate value; the
	/// formula built from the result gets the delegate's value source as its single dependency.
	/// </summary>
	private const string DependencyPlaceholder = "{0}";

	/// <summary>
	/// Facade-level field id of the graphic model's Transformation property, resolved once in the
	/// constructor and mapped to a per-instance field id for each connection point.
	/// </summary>
	private readonly DataValueFieldId _transformationMatrixFieldId;

	/// <summary>
	/// Инициализирует новый экземпляр класса <see cref="ConcurrentConnectionPointTransformationCommandHandlerBase{TCommand}"/>.
	/// </summary>
	/// <param name="repository">Репозиторий моделей.</param>
	/// <param name="familyFacadeFieldIdProvider">Служба, предоставляющая идентификаторы полей для фасадов семейств объектов в параллельном режиме.</param>
	/// <param name="transactionDescription">Описание транзакции.</param>
	/// <exception cref="ArgumentNullException">Значение параметра <paramref name="repository"/> не определено.</exception>
	/// <exception cref="ArgumentNullException">Значение параметра <paramref name="familyFacadeFieldIdProvider"/> не определено.</exception>
	protected ConcurrentConnectionPointTransformationCommandHandlerBase(
		IConcurrentRepository repository,
		IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
		TransactionDescription transactionDescription)
		: base(repository, new TransactionInfo(transactionDescription, TransactionMode.Default))
	{
		_ = Argument.IsNull(repository);
		// The lambda selects the Transformation member of ISpaceGraphicModel, so every command
		// handled here edits that one matrix property.
		_transformationMatrixFieldId = Argument.IsNull(familyFacadeFieldIdProvider).FromPredefinedFacade<ISpaceGraphicModel, TransformationMatrix>(g => g.Transformation);
	}

	/// <inheritdoc/>
	protected override sealed bool TryExecute(TCommand command, RepositoryWriteAccess writeAccess,
		out EmptyOutput output, [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
	{
		_ = Argument.IsNull(command);

		// EmptyOutput carries no data, so it is assigned up front to satisfy the out parameter on
		// every return path.
		output = default;

		// On failure the helper has already filled errorMessages, so it is returned unchanged.
		if (!TryGetConnectionPoint(writeAccess, command.ConnectionPointId, out var connectionPoint, out errorMessages))
		{
			return false;
		}

		TransformationProperty property = GetTransformationProperty(connectionPoint);
		IEvaluableValue transformation = GetTransformation(property);

		// False comes only from the formula branch when the derived class rejects the expression;
		// unknown value kinds throw instead.
		if (!TryTransform(transformation, command, property))
		{
			errorMessages = new[] { Editor.Basic.Reactors.Resources.Strings.CannotTransformConnectionPoint };

			return false;
		}

		// Success returns an empty array rather than null, even though the attribute allows null
		// here.
		errorMessages = Array.Empty<string>();
		return true;
	}

	private static bool TryGetConnectionPoint(RepositoryWriteAccess writeAccess, ProductInstanceId connectionPointId,
		[MaybeNullWhen(false)] out IProductInstance connectionPoint, [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
	{
		bool tryGetConnectionPointSucceeded = writeAccess.TryGetProductInstance(connectionPointId, out IProductInstance? product);

		if (!tryGetConnectionPointSucceeded)
		{
			errorMessages = new[] { Editor.Basic.Reactors.Resources.Strings.CannotAccessProductInstance };
			connectionPoint = default;

			return false;
		}

		// The lookup succeeded, so product is non-null; a found product outside the connection
		// point family gets its own error message.
		if (!product!.ContainsPredefinedFamilies<ISpaceConnectionPoint>())
		{
			errorMessages = new[] { Editor.Basic.Reactors.Resources.Strings.CannotAccessConnectionPoint };
			connectionPoint = default;

			return false;
		}

		connectionPoint = product;
		errorMessages = default;

		return true;
	}

	private TransformationProperty GetTransformationProperty(IProductInstance connectionPoint)
	{
		ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModel = connectionPoint.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
		// Maps the facade-level field id to the concrete instance field that stores this
		// connection point's matrix.
		InstanceFieldId fieldId = graphicModel.AsRepositoryObject().GetProperty<TransformationMatrix>(_transformationMatrixFieldId).FieldId;

		return new TransformationProperty(connectionPoint, graphicModel, fieldId);
	}

	private static IEvaluableValue GetTransformation(TransformationProperty property)
	{
		var instanceValues = property.Instance.GetObjectReflection().GetCurrentContextInstanceValues();
		bool isTransformationValueProvided = instanceValues.TryGetValue(property.FieldId, out IDataField? field);

		// No value in the current context means the matrix was never set, so it is treated as an
		// identity constant and later handled by the constant branch.
		if (!isTransformationValueProvided)
		{
			IEvaluableValue identityTransformation = new ConstantValue<TransformationMatrix>(TransformationMatrix.Identity);

			return identityTransformation;
		}

		// Assumes any stored value for this field is an evaluable value; a different type makes
		// the cast throw.
		return (IEvaluableValue)field!.GetValue();
	}

	private bool TryTransform(IEvaluableValue transformation, TCommand command, TransformationProperty property)
	{
		switch (transformation)
		{
			// The matrix handed to TransformConstantValue is read from the facade property, not
			// taken from the value matched here.
			case ConstantValue<TransformationMatrix>:
			{
				SetConstantValue(command, property);
				return true;
			}
			// A delegate value cannot be edited in place, so it is wrapped in a formula over its
			// source; this branch always succeeds.
			case DelegateValue<TransformationMatrix> delegateValue:
			{
				SetDelegateValue(delegateValue, command, property);
				return true;
			}
			case FormulaValue<TransformationMatrix> formulaValue:
			{
				// If the derived class cannot rewrite the expression, nothing is written and the
				// stored formula stays as it was.
				return TrySetFormulaValue(formulaValue, command, property);
			}
			default:
			{
				// Any other evaluable kind throws instead of returning false, so the caller gets
				// an exception rather than an error message.
				throw new ArgumentOutOfRangeException(nameof(transformation), transformation, message: null);
			}
		}
	}

	private void SetConstantValue(TCommand command, TransformationProperty property) =>
		property.GraphicModel.EditableFacade().SetProperty(m => m.Transformation, matrix => TransformConstantValue(matrix, command));

	private void SetDelegateValue(DelegateValue<TransformationMatrix> delegateValue, TCommand command, TransformationProperty property)
	{
		// The expression built from the placeholder becomes the formula text, and
		// ConstantList.Create gives it the delegate's source as its only dependency.
		var formulaValue = new FormulaValue<TransformationMatrix>(ConstantList.Create(delegateValue.ValueSource), TransformDelegateValue(DependencyPlaceholder, command));

		SetFormulaValue(formulaValue, property);
	}

	private bool TrySetFormulaValue(FormulaValue<TransformationMatrix> formulaValue, TCommand command, TransformationProperty property)
	{
		bool transformFormulaSucceeded = TryTransformFormulaValue(formulaValue.Expression, command, out string? transformedExpression);

		if (!transformFormulaSucceeded)
		{
			return false;
		}

		// The dependencies are kept unchanged and only the expression is replaced, so the
		// rewritten expression must refer only to the existing dependencies.
		var transformedFormulaValue = new FormulaValue<TransformationMatrix>(formulaValue.Dependencies, transformedExpression);
		SetFormulaValue(transformedFormulaValue, property);

		return true;
	}

	/// <summary>
	/// Writes the formula straight into the instance field by id, bypassing the editable facade
	/// that the constant branch uses, and replaces whatever value was stored before.
	/// </summary>
	private static void SetFormulaValue(FormulaValue<TransformationMatrix> formulaValue, TransformationProperty property) =>
		property.Instance.GetObjectReflection().SetInstanceValue(property.FieldId, formulaValue);

	/// <summary>
	/// Выполняет линейное преобразование константы.
	/// </summary>
	/// <param name="transformation">Преобразуемое значение.</param>
	/// <param name="command">Команда, содержащая сведения о трансформации.</param>
	/// <returns>Преобразованная константа.</returns>
	protected abstract TransformationMatrix TransformConstantValue(TransformationMatrix transformation, TCommand command);

	/// <summary>
	/// Выполняет линейное преобразование фасада семейства объекта.
	/// </summary>
	/// <param name="expression">Преобразуемое значение.</param>
	/// <param name="command">Команда, содержащая сведения о трансформации.</param>
	/// <returns>Преобразованный фасад семейства объекта.</returns>
	protected abstract string TransformDelegateValue(string expression, TCommand command);

	/// <summary>
	/// Выполняет линейное преобразование формулы.
	/// </summary>
	/// <param name="expression">Преобразуемое значение.</param>
	/// <param name="command">Команда, содержащая сведения о трансформации.</param>
	/// <param name="transformedExpression">Преобразованная формула.</param>
	/// <returns><b>true</b> - формула преобразована успешно, иначе - <b>false</b>.</returns>
	protected abstract bool TryTransformFormulaValue(string expression, TCommand command, [MaybeNullWhen(false)] out string transformedExpression);

	/// <summary>
	/// Bundles the instance, its graphic model family and the resolved instance field id, so they
	/// are computed once and passed to each setter.
	/// </summary>
	private readonly record struct TransformationProperty(
		IProductInstance Instance,
		ProductInstancePredefinedFamily<ISpaceGraphicModel> GraphicModel,
		InstanceFieldId FieldId);
}
