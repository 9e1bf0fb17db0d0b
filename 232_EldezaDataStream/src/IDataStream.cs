using System;

namespace Eldeza.DataStream
{
    /// <summary>
    /// Поток данных, в который сериализуются и из которого десериализуются значения
    /// </summary>
    public interface IDataStream : IPrimitiveSerializer, IDisposable
    {
        /// <summary>
        /// Текущая позиция в потоке, байт
        /// </summary>
        long Position { get; }

        /// <summary>
        /// Длина потока, байт
        /// </summary>
        long Length { get; }

        /// <summary>
        /// Записывает значение типа, описанного в схеме типов
        /// </summary>
        void SerializeCustomType(Type type, object value);

        /// <summary>
        /// Читает значение типа, описанного в схеме типов
        /// </summary>
        object DeserializeCustomType(Type type);
    }
}
