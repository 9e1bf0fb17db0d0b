/*
 * Supplies cached StampSourceTexts for predefined families. CreateData asks the injected
 * concurrent value sources for the texts of the given facade and wraps the result.
 * ConfigureRouters declares which families in documentation-set products this controller serves:
 * sheets, sets, projects and stamps.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Bim.Descriptions;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Documentation.StampValueSources;

namespace Eldeza.Bim.CacheControllers.Documentation;

[FamilyDataCacheController]
internal sealed class ConcurrentStampSourceTextsCacheController
	: IConcurrentFamilyDataCacheController<IPredefinedFamilyFacade, StampSourceTexts>
{
	/// <summary>
	/// Source of the stamp texts. It is set once in the constructor, which rejects null, so it is
	/// never null afterwards.
	/// </summary>
	private readonly IConcurrentStampValueSources _valueSources;

	public ConcurrentStampSourceTextsCacheController(IConcurrentStampValueSources valueSources)
	{
		ThrowIf.Argument.IsNull(valueSources);

		_valueSources = valueSources;
	}

	/// <summary>
	/// Reads the texts from the facade again on each call. The untracked-dependency flag carried by
	/// data is not consulted here.
	/// </summary>
	public StampSourceTexts CreateData(FamilyFacadeWithPossibleUntrackedIndirectDependencies<IPredefinedFamilyFacade> data)
		=> new(_valueSources.ReadTexts(data.Facade));

	public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<IPredefinedFamilyFacade>>>
		ConfigureRouters(IRepositoryDescriptionRouterWithNoneData router)
	{
		ThrowIf.Argument.IsNull(router);

		// Sheets are reached through any view of a documentation-set product. The selector keeps
		// the second tuple item, the family facade, and drops the view context.
		var documentationSheets = router
											.ForProducts<IDocumentationSetDescription>()
											.ForViews<IAnyViewDescription>()
											.ForFamilies<IDocumentationSheet>()
											.SelectLightweight(tuple => tuple.Item2);

		// Sets hang directly off the product, so no view step is needed here.
		var documentationSets = router
										.ForProducts<IDocumentationSetDescription>()
										.ForFamilies<IDocumentationSet>()
										.SelectLightweight(tuple => tuple.Item2);

		// Projects are found under project instances of the product rather than under views.
		var documentationProjects = router
										.ForProducts<IDocumentationSetDescription>()
										.ForInstances<IDocumentationProjectInstanceDescription>()
										.ForFamilies<IDocumentationProject>()
										.SelectLightweight(tuple => tuple.Item2);

		var stamps = router
					.ForProducts<IDocumentationSetDescription>()
					.ForViews<IAnyViewDescription>()
					.ForFamilies<IStamp>()
					.SelectLightweight(tuple => tuple.Item2);

		// Every router must be wrapped, because the interface expects routers over the wrapper
		// type rather than over bare facades.
		return ConstantList.Create(
									   WrapAsFamilyWithoutUntrackedDependencies(documentationSheets),
									   WrapAsFamilyWithoutUntrackedDependencies(documentationSets),
									   WrapAsFamilyWithoutUntrackedDependencies(documentationProjects),
									   WrapAsFamilyWithoutUntrackedDependencies(stamps));
	}

	/// <summary>
	/// A lightweight projection that pairs each facade, passed through unchanged, with a false
	/// flag.
	/// </summary>
	private static IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<IPredefinedFamilyFacade>>
		WrapAsFamilyWithoutUntrackedDependencies(IFamilyDescriptionRouter<IPredefinedFamilyFacade> router)
		=> router.SelectLightweight(facade => new FamilyFacadeWithPossibleUntrackedIndirectDependencies<IPredefinedFamilyFacade>(facade, false));
}
