using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Documentation.StampValueSources
{
	/// <summary>Обертка для операций с источниками значений штампа.</summary>
	public interface IConcurrentStampValueSources
	{
		/// <summary>Получает все возможные источники для кнопок на форме множества и документа.</summary>
		ConstantList<StampValueSource> AssignableSources { get; }

		/// <summary> Устанавливает текст для замен настройки скриптом
        /// с учетом свойств объекта <paramref name="facade"/></summary>
		/// <param name="facade">Фасад с которым инициализируется скрипт.</param>
		/// <returns> Возвращает текст для замен настройки скриптом с учетом свойств объекта <paramref name="facade"/>.</returns>
        ConstantDictionary<DataValueFieldId, string> ReadTexts(
			IPredefinedFamilyFacade facade);
    }
}
