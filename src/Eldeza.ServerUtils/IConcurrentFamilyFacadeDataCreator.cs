using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ServerUtils;

/// <summary>
/// Интерфейс объекта-создателя данных IFamilyFacadeData на основе семейства.
/// </summary>
public interface IConcurrentFamilyFacadeDataCreator
{
	/// <summary>
	/// Создать данные вспомогательного семейства.
	/// </summary>
	/// <param name="familyDescription"> Описание семейства. </param>
	/// <returns> Данные вспомогательного семейства. </returns>
	IFamilyFacadeData CreateFamilyData(IFamilyDescription familyDescription);

	/// <summary>
	/// Создать данные вспомогательного семейства программы.
	/// </summary>
	/// <param name="familyDescription"> Описание семейства. </param>
	/// <returns> Данные вспомогательного семейства. </returns>
	IFamilyFacadeData CreateProgramFamilyData(IFamilyDescription familyDescription);
}
