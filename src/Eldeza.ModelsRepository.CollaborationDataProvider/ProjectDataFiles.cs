using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;

namespace Eldeza.ModelsRepository.CollaborationDataProvider
{
    /// <summary>
    /// The files the data provider keeps beside the project's one, each a list of values back to back.
    /// </summary>
    internal static class ProjectDataFiles
    {
        /// <summary>
        /// Opens the file of the given extension beside the project's one, creating it if there is none.
        /// </summary>
        public static IDataStream Open(IConcurrentBinaryDataStreamFactory dataStreamFactory, IProjectConfiguration projectConfiguration,
            string extension) =>
            dataStreamFactory.CreateDataStream(projectConfiguration.ProjectLocation.FullPath + extension, projectConfiguration.IsReadOnly);

        /// <summary>
        /// Reads the values from the stream's position to its end.
        /// </summary>
        public static IEnumerable<T> ReadAll<T>(this IDataStream dataStream, Func<IDataStream, T> deserialize)
        {
            while (dataStream.Position != dataStream.Length)
            {
                yield return deserialize(dataStream);
            }
        }

        /// <summary>
        /// Writes the file anew with the given values.
        /// </summary>
        public static void WriteAll<T>(this IDataStream dataStream, IEnumerable<T> values, Action<IDataStream, T> serialize)
        {
            dataStream.SeekToBegin();
            foreach (var value in values)
            {
                serialize(dataStream, value);
            }

            dataStream.TrimLengthToCurrentPosition();
            dataStream.Flush();
        }
    }
}
