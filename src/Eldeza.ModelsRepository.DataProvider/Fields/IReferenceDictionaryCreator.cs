using System.Collections;

namespace Eldeza.ModelsRepository.DataProvider.Fields;

/// <summary>
/// Creates an empty reference dictionary for a key type fixed by the implementing class.
/// </summary>
internal interface IReferenceDictionaryCreator
{
    /// <summary>
    /// Создать пустой ссылочный словарь
    /// </summary>
    /// <returns>Пустой словарь</returns>
    /// <exception cref="InvalidOperationException">Указанный тип не может являться ключом словаря</exception>
    IDictionary CreateReferenceDictionary();
}
