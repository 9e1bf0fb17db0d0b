/*
 * Before a product instance is erased, removes from the source product the families that a
 * collector relates to the instance's graphical layout. Instances without such a layout are left
 * untouched.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.Erasing;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.DwgViewTemplate;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

/// <summary>
///     Обработчик предварительного удаления экземпляра изделия с графическим листом,
///     чтобы удалить из изделия связанные семейства.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGraphicalLayoutPreEraseHandler : IConcurrentProductInstancePreEraseHandler
{
	private readonly IConcurrentGraphicalLayoutRelatedFamiliesCollector _relatedFamiliesCollector;

	public ConcurrentGraphicalLayoutPreEraseHandler(
		IConcurrentGraphicalLayoutRelatedFamiliesCollector relatedFamiliesCollector)
	{
		Guard.ThrowIf.Argument.IsNull(relatedFamiliesCollector);

		_relatedFamiliesCollector = relatedFamiliesCollector;
	}

	public void Handle(IProductInstance productInstanceToErase, IProduct sourceProduct)
	{
		Guard.ThrowIf.Argument.IsNull(sourceProduct);
		Guard.ThrowIf.Argument.IsNull(productInstanceToErase);

		// Only instances holding an IDwgViewTemplateGraphicalLayout predefined family need
		// cleanup; the found family itself is discarded.
		if (!productInstanceToErase.TryGetPredefinedFamily<IDwgViewTemplateGraphicalLayout>(out _))
		{
			return;
		}

		// The collector receives read-only forms of both objects, so changes happen only in the
		// loop below, against the writable source product.
		var relatedFamilies =
			_relatedFamiliesCollector.Collect(productInstanceToErase.AsReadOnly(), sourceProduct.AsReadOnly());

		foreach (var relatedFamily in relatedFamilies)
		{
			// Each related family is removed from the source product by its DataObjectId.
			var result = sourceProduct.TryRemoveFamily(relatedFamily.Id.DataObjectId);
		}
	}
}
