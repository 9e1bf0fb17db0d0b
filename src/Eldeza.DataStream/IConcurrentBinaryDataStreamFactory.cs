using System.IO;

namespace Eldeza.DataStream
{
    /// <summary>
    /// Создаёт двоичные потоки данных; потокобезопасна
    /// </summary>
    public interface IConcurrentBinaryDataStreamFactory
    {
        /// <summary>
        /// Создаёт двоичный поток данных поверх потока байтов
        /// </summary>
        /// <param name="stream">поток байтов</param>
        /// <returns>поток данных</returns>
        IDataStream CreateDataStream(Stream stream);

        /// <summary>
        /// Открывает поток данных файла, создавая файл, если его нет
        /// </summary>
        IDataStream CreateDataStream(string filePath, bool isReadOnly);
    }
}
