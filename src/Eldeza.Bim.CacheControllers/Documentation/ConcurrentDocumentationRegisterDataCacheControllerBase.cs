/*
 * Serves as the shared base for controllers that cache the data of a documentation register
 * family. For each register family facade from any product, CreateData fetches the grip groups of
 * the family. When the register names a documentation set, it also fetches the cached register
 * content and templates of that set. A derived class then turns these entries into TData through
 * CreateRegisterData.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Bim.CacheControllers.GraphicRepresentation;

namespace Eldeza.Bim.CacheControllers.Documentation;

internal abstract partial class ConcurrentDocumentationRegisterDataCacheControllerBase<TRegister, TTemplates, TData>
	: IConcurrentFamilyDataCacheController<TRegister, TData>
	where TRegister : class, IDocumentationRegister
	where TTemplates : class
	where TData : class, IDocumentationRegisterData<TRegister, TTemplates>
{
	/// <summary>
	/// Gives the grip group cache entries of the register's family, looked up by FamilyId.
	/// </summary>
	private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;
	/// <summary>
	/// Both this cache and the templates cache are read with the same InstanceId built from the
	/// register's DocumentationSetId.
	/// </summary>
	private readonly IConcurrentCacheAccess<DocumentationRegisterContent> _contentCacheAccess;
	private readonly IConcurrentCacheAccess<TTemplates> _templatesCacheAccess;

	protected ConcurrentDocumentationRegisterDataCacheControllerBase(
		IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
		IConcurrentCacheAccess<DocumentationRegisterContent> contentCacheAccess,
		IConcurrentCacheAccess<TTemplates> templatesCacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
		Guard.ThrowIf.Argument.IsNull(contentCacheAccess);
		Guard.ThrowIf.Argument.IsNull(templatesCacheAccess);

		_gripGroupDataCacheController = gripGroupDataCacheController;
		_contentCacheAccess = contentCacheAccess;
		_templatesCacheAccess = templatesCacheAccess;
	}

	public TData CreateData(FamilyFacadeWithPossibleUntrackedIndirectDependencies<TRegister> data)
	{
		TRegister register = data.Facade;

		var gripGroups = _gripGroupDataCacheController.GetOrAddCacheEntries(register.FamilyId);

		// An empty DocumentationSetId means the register belongs to no set. No set-keyed cache
		// entry is then requested, and the derived class gets null for content and templates.
		if (register.DocumentationSetId == Eldeza.ModelsRepository.DataProvider.RepositoryObjectId.Empty)
		{
			return CreateRegisterData(gripGroups, null, null, register);
		}

		Eldeza.ModelsRepository.DataProvider.InstanceId setId = new Eldeza.ModelsRepository.DataProvider.InstanceId(register.DocumentationSetId);
		return CreateRegisterData(gripGroups, _contentCacheAccess.GetOrAddDataCacheEntry(setId),
			_templatesCacheAccess.GetOrAddDataCacheEntry(setId), register);
	}

	/// <summary>
	/// Makes the data of <paramref name="register"/>; a register of no documentation set gets null contents and templates.
	/// </summary>
	protected abstract TData CreateRegisterData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
		IDataCacheEntry<DocumentationRegisterContent> content, IDataCacheEntry<TTemplates> templates, TRegister register);

	/// <summary>
	/// Returns a list of exactly one router, covering view families of TRegister in all products.
	/// </summary>
	public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TRegister>>> ConfigureRouters(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router);

		return ConstantList.Create(router.ForViewFamiliesFromAllProducts<TRegister>());
	}
}
