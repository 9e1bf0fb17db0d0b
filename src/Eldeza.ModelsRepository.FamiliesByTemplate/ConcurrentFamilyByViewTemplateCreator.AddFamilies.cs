using System;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.FamiliesByTemplate;

/// <summary>
/// The half of the creator that makes one target instance's families from the template families
/// linked to its matched layout (written from <see cref="Create"/>'s calls and the leader by
/// template creator's making of a family by template).
/// </summary>
public sealed partial class ConcurrentFamilyByViewTemplateCreator
{
	/// <summary>
	/// For each template family, takes the target view's family by view template (its id made from
	/// the template family, the target instance and the view), copies the template family's values
	/// into it with the layout instance it is bound to translated to the target instance, applies
	/// the applier registered for its facade type (camera and relative scale), and adds its facade to
	/// the result. Nothing is made for an instance excluded from applying these families, and a
	/// template family whose bound layout instance or target family cannot be read is skipped.
	/// </summary>
	private void AddFamiliesByDwgViewTemplate<TFacade>(IRepositoryAccess access,
		ReadOnlyList<ReadOnlyViewPredefinedFamily<TFacade>> templateFamilies, ViewId targetViewId,
		IReadOnlyProductInstance targetProductInstance, ConstantSet<ProductInstanceId> excludedProductInstances,
		Func<TFacade, ProductInstanceId> boundProductInstanceIdSelector, TransformationMatrixStruct cameraTransformation,
		PositiveScalar targetViewToTemplateViewRelativeScale, ConstantList<TFacade>.Builder result)
		where TFacade : class, IPredefinedFamilyFacade
	{
		if (excludedProductInstances.Contains(targetProductInstance.Id))
		{
			return;
		}

		foreach (var templateFamily in templateFamilies)
		{
			var templateProductInstanceId = boundProductInstanceIdSelector(templateFamily.Facade());
			var targetFamilyId = FamilyByTemplateIdProvider.CreateFamilyIdByViewTemplate(templateFamily.Id, targetProductInstance.Id, targetViewId);
			if (!access.TryGetProductInstance(templateProductInstanceId, out var templateProductInstance) ||
			    !access.TryGetPredefinedFamily(targetFamilyId, out var targetFamily))
			{
				continue;
			}

			var templateFamilyObject = templateFamily.AsRepositoryObject();
			_familyByTemplateTranslator.TranslateProperties(access.ReadAccess, new Optional<ProductInstanceId>(templateProductInstanceId),
				targetProductInstance.Id, templateFamilyObject, targetFamily);

			if (_dwgViewTemplateFamilyTransformationAppliers.TryGetValue(templateFamilyObject.FamilyDescription.FamilyType, out var applier))
			{
				applier.ApplyFamilyTransformation(templateProductInstance.AsReadOnly(), targetProductInstance, templateFamilyObject,
					targetFamily, cameraTransformation, targetViewToTemplateViewRelativeScale);
			}

			result.Add(new ReadOnlyViewPredefinedFamily<TFacade>(targetFamily.AsReadOnly()).Facade());
		}
	}
}
