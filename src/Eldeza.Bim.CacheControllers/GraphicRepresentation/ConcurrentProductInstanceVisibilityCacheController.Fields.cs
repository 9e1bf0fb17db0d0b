using Eldeza.ModelsRepository.Filters;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation
{
	internal sealed partial class ConcurrentProductInstanceVisibilityCacheController
	{
		/// <summary>
		/// Фильтры по семействам, которые ещё не применены к экземпляру без результата предка на виде.
		/// </summary>
		private readonly ConstantList<IFamilyFilter> _familyFilters;

		/// <summary>
		/// Фильтр экземпляров изделий по фильтрам изделия и фильтрующим семействам вида.
		/// </summary>
		private readonly IProductInstanceFilter _productInstanceFilter;
	}
}
