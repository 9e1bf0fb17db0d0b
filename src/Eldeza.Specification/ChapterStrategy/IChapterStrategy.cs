using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Specification.ChapterStrategy;

/// <summary>
/// Splits the elements of one specification type into chapters: two element ids are equal when
/// they fall into the same chapter.
/// </summary>
public interface IChapterStrategy : IEqualityComparer<InstanceId>
{
    SpecificationType SpecificationType { get; }

    /// <summary>
    /// The id of the chapter the element falls into.
    /// </summary>
    string GetId(InstanceId elementId);

    /// <summary>
    /// The heading of the chapter the element falls into.
    /// </summary>
    string GetChapter(InstanceId elementId);
}
