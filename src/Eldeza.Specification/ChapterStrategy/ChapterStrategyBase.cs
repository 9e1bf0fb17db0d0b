using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Specification.ChapterStrategy;

/// <summary>
/// A strategy whose chapter id is its heading: two elements fall into one chapter when their
/// headings are equal.
/// </summary>
internal abstract class ChapterStrategyBase : IChapterStrategy
{
    public abstract SpecificationType SpecificationType { get; }

    public abstract string GetChapter(InstanceId elementId);

    public string GetId(InstanceId elementId) => GetChapter(elementId);

    public bool Equals(InstanceId x, InstanceId y) => GetChapter(x) == GetChapter(y);

    public int GetHashCode(InstanceId obj) => GetChapter(obj).GetHashCode();
}
