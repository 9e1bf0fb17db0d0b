/*
 * View model for the export mask editor, built on the shared IfcMaskEditorViewModel base.
 * CreateContext turns the stored export mask into the base's editable context. GetValidationError
 * overrides the base's validation hook, and CurrentMask turns the edited expression back into an
 * export mask. Validation runs ConcurrentIfcMaskExpressionValidator against the result type's
 * value type and maps its result to the same messages ConcurrentIfcExportMaskValidator uses.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcExportMaskEditorViewModel : IfcMaskEditorViewModel, IIfcExportMaskEditorViewModel, IIfcMaskEditorViewModel, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo {
	private readonly IfcExportMaskEditorDescriptor _descriptor;

	private readonly ConcurrentIfcMaskExpressionValidator _validator;

	/// <summary>
	/// Only the expression text comes from the editor; the dependency list is always the one the
	/// descriptor started with, so editing cannot add or remove dependencies.
	/// </summary>
	public Eldeza.IfcMapping.IfcMappingPropertyExportMask CurrentMask => new Eldeza.IfcMapping.IfcMappingPropertyExportMask(CurrentContext.Expression, _descriptor.Context.Mask.Dependencies);

	public ConstantList<IfcExportMaskDependencyViewModel> Dependencies { get; }

	public IfcExportMaskEditorViewModel(IfcExportMaskEditorDescriptor descriptor, IConcurrentTypeDefinitionSchema typeDefinitionSchema, IConcurrentExpressionEvaluator expressionEvaluator)
		: base(CreateContext(descriptor), Strings.IfcExportMaskContainsInvalidDependency, Strings.IfcExportMaskUnsupportedDependencies) {
		descriptor.ThrowIfNull("descriptor");
		typeDefinitionSchema.ThrowIfNull("typeDefinitionSchema");
		expressionEvaluator.ThrowIfNull("expressionEvaluator");
		_descriptor = descriptor;
		_validator = new ConcurrentIfcMaskExpressionValidator(typeDefinitionSchema, expressionEvaluator);
		// A mask with no stored dependencies offers nothing to insert; otherwise exactly one entry
		// is listed, wired to the base's InsertDependency.
		Dependencies = (descriptor.Context.Mask.Dependencies.IsEmpty ? ConstantList<IfcExportMaskDependencyViewModel>.Empty : ConstantList.Create(new IfcExportMaskDependencyViewModel(descriptor, InsertDependency)));
	}

	protected override string GetValidationError(IfcMaskEditorContext context) {
		context.ThrowIfNull("context");
		// Rejects the mask when either type definition is missing, or when any dependency is not
		// an IfcExportMaskDependency whose key equals the main dependency; an empty dependency
		// list passes this check.
		if (_descriptor.SourceType == null || _descriptor.ResultType == null || context.Dependencies.Any((IfcMaskDependency dependency) => !(dependency is IfcExportMaskDependency ifcExportMaskDependency) || !ifcExportMaskDependency.Key.Equals(_descriptor.Context.MainDependency))) {
			return Strings.IfcExportMaskContainsInvalidDependency;
		}
		string validationError;
		switch (_validator.Validate(context, _descriptor.ResultType.ValueType)) {
		case IfcMaskExpressionError.InvalidDependency:
			validationError = Strings.IfcExportMaskContainsInvalidDependency;
			break;
		case IfcMaskExpressionError.NotCompiled:
			validationError = Strings.IfcExportMaskIsNotCompiled(_descriptor.ResultType.LocalizedName);
			break;
		default:
			validationError = string.Empty;
			break;
		}
		return validationError;
	}

	/// <summary>
	/// Static because it runs inside the base constructor call, before any field is set. Each
	/// stored dependency keeps its identity, but only the main one gets a readable caption; any
	/// other shows the invalid-reference text and later fails the key check in GetValidationError.
	/// </summary>
	private static IfcMaskEditorContext CreateContext(IfcExportMaskEditorDescriptor descriptor) {
		IfcExportMaskEditorContext context = descriptor.Context;
		return new IfcMaskEditorContext(context.Mask.Mask, context.Mask.Dependencies.ToConstantList<IfcMappingExportMaskDependency, IfcMaskDependency>((IfcMappingExportMaskDependency dependency) => new IfcExportMaskDependency(dependency, dependency.Equals(context.MainDependency) ? IfcExportMaskDependency.GetCaption(context) : IfcMaskDependencySubstring.CreateInvalidReference().Text, context.SourceTypeDefinitionId)));
	}
}
