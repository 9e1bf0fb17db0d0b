using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

/// <summary>
/// Создаёт сериализаторы пользовательских типов по их определениям; потокобезопасна
/// </summary>
public interface IConcurrentCustomTypeSerializerFactory
{
    /// <summary>
    /// Создаёт сериализатор для заданных определений типов
    /// </summary>
    /// <param name="typeDefinitions">определения типов</param>
    /// <returns>сериализатор</returns>
    IConcurrentCustomTypeSerializer Create(IEnumerable<ITypeDefinition> typeDefinitions);
}
