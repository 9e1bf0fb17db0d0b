using System;

namespace Eldeza.DataStream
{
    /// <summary>
    /// Записывает и читает значения примитивных типов в том порядке, в котором они записаны
    /// </summary>
    public interface IPrimitiveSerializer
    {
        /// <summary>
        /// Записывает логическое значение
        /// </summary>
        void SerializeBool(bool value);

        /// <summary>
        /// Записывает байт
        /// </summary>
        void SerializeByte(byte value);

        /// <summary>
        /// Читает байт
        /// </summary>
        byte DeserializeByte();

        /// <summary>
        /// Читает логическое значение
        /// </summary>
        bool DeserializeBool();

        /// <summary>
        /// Записывает целое число
        /// </summary>
        void SerializeInt(int value);

        /// <summary>
        /// Читает целое число
        /// </summary>
        int DeserializeInt();

        /// <summary>
        /// Записывает целое число без знака
        /// </summary>
        void SerializeUInt(uint value);

        /// <summary>
        /// Читает целое число без знака
        /// </summary>
        uint DeserializeUInt();

        /// <summary>
        /// Записывает длинное целое число
        /// </summary>
        void SerializeLong(long value);

        /// <summary>
        /// Читает длинное целое число
        /// </summary>
        long DeserializeLong();

        /// <summary>
        /// Записывает строку
        /// </summary>
        void SerializeString(string value);

        /// <summary>
        /// Читает строку
        /// </summary>
        string DeserializeString();

        /// <summary>
        /// Записывает идентификатор
        /// </summary>
        void SerializeGuid(Guid value);

        /// <summary>
        /// Читает идентификатор
        /// </summary>
        Guid DeserializeGuid();
    }
}
