/*
 * View model for the import-mask editor. The base editor gets a generic context built from the
 * mask text and its dependencies, and validation goes to the injected import validator.
 * Dependencies and result type always come from the context passed in, so edits change only the
 * expression text.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Extensions;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;

/// <summary>
/// Модель представления редактора масок импорта данных из IFC-файлов.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcImportMaskEditorViewModel : IfcMaskEditorViewModel, IIfcImportMaskEditorViewModel
{
	private readonly IfcImportMaskEditorContext _context;
	private readonly IConcurrentIfcImportMaskValidator _validator;

	public IfcImportMaskEditorViewModel(IfcImportMaskEditorContext context, IConcurrentIfcImportMaskValidator validator)
		: base(CreateContext(context), Strings.IfcImportMaskContainsInvalidDependency, Strings.IfcImportMaskUnsupportedDependencies)
	{
		Guard.ThrowIf.Argument.IsNull(context);
		Guard.ThrowIf.Argument.IsNull(validator);
		_context = context;
		_validator = validator;
		// Only the first dependency gets a row view model, wired to InsertDependency; a mask with
		// no dependencies gives an empty list.
		Dependencies = context.Mask.Dependencies.IsEmpty
			? ConstantList<IfcImportMaskDependencyViewModel>.Empty
			: ConstantList.Create(new IfcImportMaskDependencyViewModel(context.Mask.Dependencies[0], context.SourcePropertyType, InsertDependency));
	}

	/// <summary>
	/// Текущая маска.
	/// </summary>
	public new IfcMappingPropertyImportMask CurrentMask
	{
		// Each read builds a new mask from the current expression and the original dependencies.
		get { return new IfcMappingPropertyImportMask(CurrentContext.Expression, _context.Mask.Dependencies); }
	}

	/// <summary>
	/// Список зависимостей.
	/// </summary>
	public ConstantList<IfcImportMaskDependencyViewModel> Dependencies { get; }

	/// <inheritdoc/>
	protected override string GetValidationError(IfcMaskEditorContext context)
	{
		Guard.ThrowIf.Argument.IsNull(context);
		// The validator's flag is dropped, so the base class gets only the message text.
		_validator.TryGetError(new IfcMappingPropertyImportMask(context.Expression, _context.Mask.Dependencies), _context.ResultType, out var error);
		return error;
	}

	/// <summary>
	/// Static because it runs inside the base constructor call, before this instance's fields are
	/// set.
	/// </summary>
	private static IfcMaskEditorContext CreateContext(IfcImportMaskEditorContext context)
	{
		return new IfcMaskEditorContext(context.Mask.Mask, context.Mask.Dependencies.ToConstantList(dependency => (IfcMaskDependency)IfcImportMaskDependency.Create(dependency)));
	}
}
