/*
 * Builds the GUI descriptor of a drawable family, whose only content is the family's display name.
 * ConfigureRouters feeds CreateData from two routers over drawable families: families read
 * directly from products, and families read through product instances. Both routers wrap each
 * facade in FamilyFacadeWithPossibleUntrackedIndirectDependencies with the flag set to false.
 * CreateData then takes the facade back out of the wrapper and resolves its name.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers.ProductGuiDescriptors;

[FamilyDataCacheController]
// ReSharper disable once SuggestBaseTypeForParameter - лучше объявить конкретный тип на тот случай, если интерфейс IConcurrentFamilyDataCacheController обнаружится в статическом конструкторе, инициализируемом во время конструирования фабрики замыкания.
internal sealed class ConcurrentFamilyGuiDescriptorCacheController
	: IConcurrentFamilyDataCacheController<ISpaceDrawable, IFamilyGuiDescriptor>
{
	/// <summary>
	/// Used only for facades that are not multiple-family facades, to look up the predefined family
	/// description.
	/// </summary>
	private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;

	public ConcurrentFamilyGuiDescriptorCacheController(IConcurrentFamilyFacadeSchema familyFacadeSchema)
	{
		Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));

		_familyFacadeSchema = familyFacadeSchema;
	}

	public IFamilyGuiDescriptor CreateData(FamilyFacadeWithPossibleUntrackedIndirectDependencies<ISpaceDrawable> data)
	{
		return new FamilyGuiDescriptor(GetFamilyName(data.Facade));
	}

	/// <summary>
	/// A multiple-family facade carries its own name. Any other drawable is named after the
	/// predefined family description that matches its predefined family facade type.
	/// </summary>
	private string GetFamilyName(ISpaceDrawable data)
	{
		if (data is not IMultipleFamilyFacade multipleFamilyFacade)
		{
			return _familyFacadeSchema.GetPredefinedFamilyDescription(data.GetPredefinedFamilyFacadeType()).Name;
		}

		return multipleFamilyFacade.Name;
	}

	public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<ISpaceDrawable>>>
		ConfigureRouters(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));

		// Route through product instances; SelectLightweight keeps only the tuple's second item,
		// the drawable family facade.
		IFamilyDescriptionRouter<ISpaceDrawable> directlyLinkedFamily = router
			.ForProducts<IAnyProductDescription>()
			.ForInstances<IAnyProductInstanceDescription>()
			.ForFamilies<ISpaceDrawable>()
			.SelectLightweight(tuple => tuple.Item2);

		// Product-level families come first in the list and instance-linked families second; both
		// go through the same wrapper.
		return ConstantList
			.Create(WrapAsFamilyWithoutUntrackedDependencies(router
			                                                 .ForProducts<IAnyProductDescription>()
			                                                 .ForFamilies<ISpaceDrawable>()
			                                                 .SelectLightweight(tuple => tuple.Item2)),
			        WrapAsFamilyWithoutUntrackedDependencies(directlyLinkedFamily));
	}

	/// <summary>
	/// Passes false as the wrapper's flag for every facade the router yields.
	/// </summary>
	private static IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<ISpaceDrawable>> WrapAsFamilyWithoutUntrackedDependencies(IFamilyDescriptionRouter<ISpaceDrawable> router)
	{
		return router.SelectLightweight(facade => new FamilyFacadeWithPossibleUntrackedIndirectDependencies<ISpaceDrawable>(facade, false));
	}
}
