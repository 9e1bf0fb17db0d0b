using System;

namespace Eldeza.DataStream
{
    /// <summary>
    /// Файл данных не удалось открыть; сообщение объясняет пользователю причину
    /// </summary>
    public sealed class CannotOpenFileException : Exception
    {
        public CannotOpenFileException(string message, Exception? innerException)
            : base(message, innerException)
        {
        }
    }
}
