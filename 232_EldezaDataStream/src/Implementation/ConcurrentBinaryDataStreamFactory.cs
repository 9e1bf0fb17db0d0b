using System;
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.DataStream.Implementation
{
    /// <summary>
    /// Создаёт двоичные потоки данных поверх потоков байтов и файлов; потокобезопасна
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public sealed class ConcurrentBinaryDataStreamFactory : IConcurrentBinaryDataStreamFactory
    {
        /// <summary>
        /// Создаёт двоичный поток данных поверх потока байтов; поток данных владеет потоком байтов
        /// </summary>
        public IDataStream CreateDataStream(Stream stream)
        {
            Guard.ThrowIf.Argument.IsNull(stream, nameof(stream));

            return new BinaryDataStream(stream);
        }

        /// <summary>
        /// Открывает поток данных файла, создавая файл, если его нет
        /// </summary>
        public IDataStream CreateDataStream(string filePath, bool isReadOnly)
        {
            Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            try
            {
                var stream = isReadOnly
                    ? new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read)
                    : new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                return new BinaryDataStream(stream);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                throw new CannotOpenFileException($"The file '{filePath}' cannot be opened: {ex.Message}", ex);
            }
        }
    }
}
