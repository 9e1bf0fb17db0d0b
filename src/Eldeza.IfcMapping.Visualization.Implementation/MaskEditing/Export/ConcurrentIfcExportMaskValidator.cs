/*
 * Decides whether the export mask in an IfcExportMaskEditorContext is invalid, returning true with
 * a localized message when it is. TryGetError first checks the mask's dependencies against the
 * type schema. It then rebuilds the mask as a generic mask context with one export dependency and
 * passes it to ConcurrentIfcMaskExpressionValidator, turning that validator's result code into a
 * message. The schema and inner validator are set once in the constructor and reused for every
 * call.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcExportMaskValidator : IConcurrentIfcExportMaskValidator {
	private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

	private readonly ConcurrentIfcMaskExpressionValidator _validator;

	public ConcurrentIfcExportMaskValidator(IConcurrentTypeDefinitionSchema typeDefinitionSchema, IConcurrentExpressionEvaluator expressionEvaluator) {
		typeDefinitionSchema.ThrowIfNull("typeDefinitionSchema");
		expressionEvaluator.ThrowIfNull("expressionEvaluator");
		_typeDefinitionSchema = typeDefinitionSchema;
		_validator = new ConcurrentIfcMaskExpressionValidator(typeDefinitionSchema, expressionEvaluator);
	}

	public bool TryGetError(IfcExportMaskEditorContext context, out string error) {
		context.ThrowIfNull("context");
		// An empty mask counts as valid: error is the empty string and the result is false.
		if (context.Mask.Mask.Length == 0) {
			error = string.Empty;
			return false;
		}
		ITypeDefinition value = _typeDefinitionSchema.TypeDefinitions.FirstOrDefault((ITypeDefinition type) => type.TypeDefinitionId.Equals(context.ResultTypeDefinitionId));
		// The result type must exist in the schema, because its ValueType is what the expression
		// is checked against, and the mask must hold exactly one dependency equal to the main
		// dependency; two dependencies, or none with non-empty text, give true with the
		// invalid-dependency message.
		if (value == null || context.Mask.Dependencies.Count != 1 || !context.Mask.Dependencies[0].Equals(context.MainDependency)) {
			error = Strings.IfcExportMaskContainsInvalidDependency;
			return true;
		}
		IfcMaskEditorContext maskContext = new IfcMaskEditorContext(context.Mask.Mask, Prisarix.Collections.WriteProtected.Constant.List.ConstantList.Create<IfcMaskDependency>(IfcExportMaskDependency.Create(context)));
		IfcMaskExpressionError validationResult = _validator.Validate(maskContext, value.ValueType);
		string message;
		switch (validationResult) {
		case IfcMaskExpressionError.InvalidDependency:
			message = Strings.IfcExportMaskContainsInvalidDependency;
			break;
		case IfcMaskExpressionError.NotCompiled:
			message = Strings.IfcExportMaskIsNotCompiled(value.LocalizedName);
			break;
		default:
			message = string.Empty;
			break;
		}
		error = message;
		// The enum's default (zero) value means no error, so any other code returns true.
		return validationResult != default;
	}
}
