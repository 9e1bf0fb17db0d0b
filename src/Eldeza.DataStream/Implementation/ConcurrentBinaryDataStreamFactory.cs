using System;
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.DataStream.Implementation
{
    /// <summary>
    /// Создаёт двоичные потоки данных поверх потоков байтов и файлов; потокобезопасна
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public sealed class ConcurrentBinaryDataStreamFactory : IConcurrentBinaryDataStreamFactory
    {
        private readonly IConcurrentCustomTypeSerializer? _customTypeSerializer;

        /// <summary>
        /// Фабрика потоков, пишущих только примитивы: значения типов модели они отвергают
        /// </summary>
        public ConcurrentBinaryDataStreamFactory()
        {
        }

        /// <summary>
        /// Фабрика потоков, пишущих и значения типов модели: через сериализатор по схеме определений типов
        /// </summary>
        public ConcurrentBinaryDataStreamFactory(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

            _customTypeSerializer = new ConcurrentCustomTypeSerializer(typeDefinitionSchema.TypeDefinitions.AsEnumerable());
        }

        /// <summary>
        /// Создаёт двоичный поток данных поверх потока байтов; поток данных владеет потоком байтов
        /// </summary>
        public IDataStream CreateDataStream(Stream stream)
        {
            Guard.ThrowIf.Argument.IsNull(stream, nameof(stream));

            return Wrap(new BinaryDataStream(stream));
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
                return Wrap(new BinaryDataStream(stream));
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                throw new CannotOpenFileException($"The file '{filePath}' cannot be opened: {ex.Message}", ex);
            }
        }

        private IDataStream Wrap(IDataStream dataStream) =>
            _customTypeSerializer is null ? dataStream : new CustomTypesDataStream(dataStream, _customTypeSerializer);
    }
}
