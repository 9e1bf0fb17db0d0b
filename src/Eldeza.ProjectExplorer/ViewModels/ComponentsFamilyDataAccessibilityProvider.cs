using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Провайдер доступности данных семейства стандартных компонентов.
/// </summary>
public sealed class ComponentsFamilyDataAccessibilityProvider : IFamilyDataAccessibilityProvider
{
	/// <summary>
	/// Определяет возможность доступа к данным их из графического обозревателя проекта.
	/// </summary>
	/// <param name="facadeData">Фасад данных семейства изделий.</param>
	/// <returns><see langword="true" />, если возможность доступа существует;
	/// <see langword="false" /> - в противном случае.</returns>
	/// <exception cref="ArgumentNullException">Параметр <paramref name="facadeData" /> содержит пустую ссылку.</exception>
	public bool IsFamilyDataAccessible(IFamilyFacadeData facadeData)
	{
		Guard.ThrowIf.Argument.IsNull(facadeData);

		// Only the Appendable accessibility value grants access. Every other value denies it.
		return facadeData.Accessibility == FamilyAccessibility.Appendable;
	}

	/// <summary>
	/// Определяет возможность удаления семейства из графического обозревателя проекта.
	/// </summary>
	/// <param name="facadeData">Фасад данных семейства из графического обозревателя проекта.</param>
	/// <returns><see langword="true" />, если возможно удаление данных семейства, иначе - <see langword="false" />.</returns>
	/// <exception cref="ArgumentNullException">Параметр <paramref name="facadeData" /> содержит пустую ссылку.</exception>
	public bool IsFamilyDataRemovable(IFamilyFacadeData facadeData)
	{
		Guard.ThrowIf.Argument.IsNull(facadeData);

		// Families marked as necessary cannot be removed.
		return !facadeData.IsNecessary;
	}
}
