using System;

namespace Eldeza.Collaboration.ServerDataProvider
{
    /// <summary>
    ///     Папка данных сервера задана неверно или недоступна
    /// </summary>
    public sealed class DataFolderException : Exception
    {
        /// <summary>
        ///     Создаёт исключение
        /// </summary>
        /// <param name="message">что не так с папкой данных</param>
        /// <param name="innerException">причина, если есть</param>
        public DataFolderException(string message, Exception? innerException = null)
            : base(message, innerException)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        }
    }
}
