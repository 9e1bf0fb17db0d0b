using System;

namespace Eldeza.DataStream
{
    /// <summary>
    /// Данные из потока не удалось десериализовать
    /// </summary>
    public sealed class CannotDeserializeException : Exception
    {
        public CannotDeserializeException(string message, Exception? innerException)
            : base(message, innerException)
        {
        }
    }
}
