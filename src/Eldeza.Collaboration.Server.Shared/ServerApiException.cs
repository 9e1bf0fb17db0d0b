using System;

namespace Eldeza.Collaboration.Server.Shared
{
    /// <summary>
    ///     Сервер совместной работы ответил на запрос ошибкой
    /// </summary>
    public sealed class ServerApiException : Exception
    {
        /// <summary>
        ///     Создаёт исключение
        /// </summary>
        /// <param name="errorDescription">описание ошибки, данное сервером</param>
        public ServerApiException(string errorDescription)
            : base(errorDescription)
        {
            Guard.ThrowIf.Argument.IsNull(errorDescription, nameof(errorDescription));

            ErrorDescription = errorDescription;
        }

        /// <summary>
        ///     Описание ошибки, данное сервером
        /// </summary>
        public string ErrorDescription { get; }
    }
}
