using System.Collections.Generic;
using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.OldFamilies
{
	/// <summary>
	///     Продукты, имеющие модели в устаревшие семействах мешей.
	/// </summary>
	public sealed class ProductsWithOldMeshesData : IProductsWithOldMeshesData
	{
		/// <summary>
		///     Инициализирует новый экземпляр класса
		///     <see cref="ProductsWithOldMeshesData"/>.
		/// </summary>
		/// <param name="productsWithOldMeshes">
		///     Продукты, у моделей которых имеются мешы устаревших
		///     семейств.
		/// </param>
		public ProductsWithOldMeshesData(
			IReadOnlyDictionary<RepositoryObjectId, ProductWithOldMeshes> productsWithOldMeshes)
		{
			// A null map is rejected here, so IncorrectProducts is never null; an empty map is
			// accepted and means no product has old meshes.
			Guard.ThrowIf.Argument.IsNull(productsWithOldMeshes, nameof(productsWithOldMeshes));

			// The map is stored as passed, not copied, so it reflects whatever the caller's
			// dictionary holds.
			this.IncorrectProducts = productsWithOldMeshes;
		}

		/// <summary>
		///     Получает компоненты, имеющие модели в устаревших
		///     семействах мешей.
		/// </summary>
		public IReadOnlyDictionary<RepositoryObjectId, ProductWithOldMeshes> IncorrectProducts { get; }
	}
}
