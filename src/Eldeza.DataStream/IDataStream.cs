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

        /// <summary>
        /// Переходит в начало потока
        /// </summary>
        void SeekToBegin();

        /// <summary>
        /// Обрезает поток по текущей позиции
        /// </summary>
        void TrimLengthToCurrentPosition();

        /// <summary>
        /// Записывает накопленные данные в хранилище потока
        /// </summary>
        void Flush();
    }
}
