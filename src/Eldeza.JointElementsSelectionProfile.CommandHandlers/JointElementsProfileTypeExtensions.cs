using System.Diagnostics.CodeAnalysis;
using Eldeza.JointElementsSelectionProfile.EquipmentTypes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.JointElementsSelectionProfile;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Extensions;

namespace Eldeza.JointElementsSelectionProfile.CommandHandlers;

/// <summary>
/// Содержит методы расширения для типа <see cref="JointElementsProfileType"/>.
/// </summary>
internal static class JointElementsProfileTypeExtensions
{
	/// <summary>
	/// Пытается получить тип профиля подбора соединительных элементов, определённый в структуре продукта.
	/// </summary>
	/// <param name="product">Продукт, в котором содержится структура профиля.</param>
	/// <param name="profileType">Тип профиля подбора соединительных элементов,
	/// определённый в структуре продукта.</param>
	/// <returns>
	/// Признак кода завершения: <b>true</b> - если тип профиля удалось получить;
	/// <b>false</b> - в противном случае.
	/// </returns>
	public static bool TryGetProfileType(
			this IReadOnlyProduct product,
			out JointElementsProfileType profileType)
	{
		Guard.ThrowIf.Argument.IsNull(product, nameof(product));

		// Only a product with exactly one selection-profile family has a type; zero or several
		// families give false.
		if (!product.GetPredefinedFamilies<IJointElementsSelectionProfile>().TryGetSingle(
			out ReadOnlyProductPredefinedFamily<IJointElementsSelectionProfile> profileFamily))
		{
			// The default value is meaningless and must not be used when false is returned.
			profileType = default;
			return false;
		}

		profileType = JointElementsProfileType.Create(profileFamily.AsRepositoryObject().FamilyDescription);
		return true;
	}
}
