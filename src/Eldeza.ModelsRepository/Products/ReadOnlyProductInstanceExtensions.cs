/*
 * Provides extension queries on a read-only product instance. The name is read from its optional
 * name facade, falling back to the instance's own data object id. The current system and level ids
 * are read from transient families and wrapped in ProductId and FamilyId.
 */
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Products
{
	[PublicAPI, PublicCodeContract]
	public static class ReadOnlyProductInstanceExtensions
	{
		/// <summary>
		/// Возвращает имя изделия. Если Product name не добавлен, возвращает продукта в виде "#xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx"
		/// </summary>
		public static string GetProductInstanceName(this IReadOnlyProductInstance productInstance)
		{
			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
			if (!productInstance.TryGetPredefinedFacade(out IProductName? productNameFacade))
			{
				// The fallback uses the instance's data object id, not its product's id, so
				// instances of the same product get different names.
				return productInstance.Id.DataObjectId.ToString();
			}
			return productNameFacade.Name;
		}

		public static ProductId GetCurrentSystemId(this IReadOnlyProductInstance productInstance)
		{
			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
			// The family is fetched even if it is not attached, so this call does not fail merely
			// because the family is absent from the instance.
			return new ProductId(productInstance.GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>().Facade().SystemId);
		}

		public static FamilyId GetCurrentLevelId(this IReadOnlyProductInstance productInstance)
		{
			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
			InstanceId levelId = productInstance.GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>().Facade().LevelId;
			// The level id is copied into a local variable first, because this FamilyId
			// constructor takes it by ref.
			return new FamilyId(ref levelId);
		}
	}
}
