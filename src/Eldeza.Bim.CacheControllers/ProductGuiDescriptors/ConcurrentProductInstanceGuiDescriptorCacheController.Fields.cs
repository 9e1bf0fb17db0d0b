using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers.ProductGuiDescriptors;

internal sealed partial class ConcurrentProductInstanceGuiDescriptorCacheController
{
	/// <summary>
	/// Записи кэша описаний семейств, на которые ссылаются описания экземпляров.
	/// </summary>
	private readonly IConcurrentCacheAccess<IFamilyGuiDescriptor> _familyGuiDescriptorCache;

	/// <summary>
	/// Собственный кэш контроллера (вложенные экземпляры); приходит в <c>OnCacheCreated</c>.
	/// </summary>
	private IConcurrentCacheAccess<IProductInstanceGuiDescriptor>? _productInstanceGuiDescriptorCache;
}
