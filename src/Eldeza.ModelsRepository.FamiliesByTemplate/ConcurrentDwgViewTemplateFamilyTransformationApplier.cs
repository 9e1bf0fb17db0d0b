using System;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.FamiliesByTemplate;

/// <summary>
/// Implementation of the Template Method Design Pattern for applying the template product family transformations to the target product family under the dwg view template.
/// </summary>
/// <typeparam name="TFacade">Facade of the predefined family.</typeparam>
public abstract class ConcurrentDwgViewTemplateFamilyTransformationApplier<TFacade>: IConcurrentDwgViewTemplateFamilyTransformationApplier where TFacade: class, IPredefinedFamilyFacade
{
	/// <inheritdoc />
	public Type FamilyFacadeType => typeof(TFacade);

	/// <inheritdoc />
	public void ApplyFamilyTransformation(IReadOnlyProductInstance templateProductInstance, IReadOnlyProductInstance targetProductInstance, IReadOnlyPredefinedFamily templateFamily, IPredefinedFamily targetFamily, in TransformationMatrixStruct cameraTransformation, PositiveScalar targetViewToTemplateViewRelativeScale)
	{
		// All four arguments are checked before either family is converted to the facade type, so
		// a null fails here by name instead of inside AsPredefined.
		Guard.ThrowIf.Argument.IsNull(templateFamily, "templateFamily");
		Guard.ThrowIf.Argument.IsNull(templateProductInstance, "templateProductInstance");
		Guard.ThrowIf.Argument.IsNull(targetProductInstance, "targetProductInstance");
		Guard.ThrowIf.Argument.IsNull(targetFamily, "targetFamily");

		// Both families are converted to TFacade, the type this applier is registered under, so
		// subclasses only ever see the concrete facade they handle.
		ApplyFamilyTransformation(
			templateProductInstance, targetProductInstance,
			templateFamily.AsPredefined<TFacade>(), targetFamily.AsPredefined<TFacade>(),
			cameraTransformation, targetViewToTemplateViewRelativeScale);
	}

	/// <summary>
	/// Applies the template product family transformations to the target product family under the dwg view template.
	/// </summary>
	/// <param name="templateProductInstance">Template product instance.</param>
	/// <param name="targetProductInstance">Target product instance.</param>
	/// <param name="templateFamily">Family on the view template product instance.</param>
	/// <param name="targetFamily">Family on the target product instance for transformation.</param>
	/// <param name="cameraTransformation">Transformation matrix between the top object's ocs relative to the top objects
	/// world position.</param>
	/// <param name="targetViewToTemplateViewRelativeScale">Target view scale relative to the scale
	/// of the dwg view template.</param>
	protected abstract void ApplyFamilyTransformation(IReadOnlyProductInstance templateProductInstance, IReadOnlyProductInstance targetProductInstance, ReadOnlyPredefinedFamily<TFacade> templateFamily,
		PredefinedFamily<TFacade> targetFamily, in TransformationMatrixStruct cameraTransformation, PositiveScalar targetViewToTemplateViewRelativeScale);
}
