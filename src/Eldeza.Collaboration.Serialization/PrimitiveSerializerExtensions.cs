using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Класс расширения для сериализаторов примитивных типов
  /// </summary>
  internal static class PrimitiveSerializerExtensions
  {
    /// <summary>
    /// Сериализует идентификатор объекта репозитория, который может отсутствовать
    /// </summary>
    /// <param name="serializer">
    /// Сериализатор примитивных типов
    /// </param>
    /// <param name="objectId">
    /// Идентификатор объекта репозитория
    /// </param>
    internal static void SerializeNullableRepositoryObjectId(this IDataStream serializer, RepositoryObjectId objectId)
    {
      Guard.ThrowIf.Argument.IsNull(serializer, "serializer");

      // Writes a single false for null, or true followed by the id, so the reader always knows
      // whether an id follows.
      if (objectId == null)
      {
        serializer.SerializeBool(false);
        return;
      }
      serializer.SerializeBool(true);
      serializer.SerializeRepositoryObjectId(objectId);
    }

    /// <summary>
    /// Десериализует идентификатор объекта репозитория, который может отсутствовать
    /// </summary>
    /// <param name="serializer">
    /// Сериализатор примитивных типов
    /// </param>
    /// <returns>
    /// Идентификатор объекта репозитория
    /// </returns>
    internal static RepositoryObjectId DeserializeNullableRepositoryObjectId(this IDataStream serializer)
    {
      Guard.ThrowIf.Argument.IsNull(serializer, "serializer");
      
      // A false flag means nothing more was written for this id, so the method returns without
      // reading further.
      bool itIsNotNull = serializer.DeserializeBool();

      if (!itIsNotNull)
      {
        return null;
      }
      
      var objectId = serializer.DeserializeRepositoryObjectId();
      
      return objectId;
    }
  }
}
