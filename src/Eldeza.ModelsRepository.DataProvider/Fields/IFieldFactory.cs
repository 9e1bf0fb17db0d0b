using System.Collections;

namespace Eldeza.ModelsRepository.DataProvider.Fields;

/// <summary>
/// Фабрика параметров
/// </summary>
public interface IFieldFactory
{
    /// <summary>
    /// Создать параметр указанного типа, инициализированный значением по умолчанию
    /// </summary>
    /// <param name="fieldType"> Тип параметра </param>
    /// <returns> Параметр контейнера </returns>
    /// <exception cref="SwitchExpressionException">
    /// Указанный тип не поддерживается
    /// </exception>
    IDataField CreateField(Type fieldType);

    /// <summary>
    /// Создать параметр, инициализированный указанным значением
    /// </summary>
    /// <typeparam name="T"> Тип параметра </typeparam>
    /// <param name="value"> Значение параметра </param>
    /// <returns> Параметр контейнера </returns>
    /// <exception cref="SwitchExpressionException">
    /// Указанный тип не поддерживается
    /// </exception>    
    IDataField CreateField<T>(T value);

    /// <summary>
    /// Создать пустой ссылочный словарь
    /// </summary>
    /// <param name="keyType">Тип ключа словаря</param>
    /// <returns>Пустой словарь</returns>
    /// <exception cref="InvalidOperationException">Указанный тип не может являться ключом словаря</exception>
    IDictionary CreateReferenceDictionary(Type keyType);
}
