using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Documentation set marks of a project. This class holds no cache entries and does not implement
/// IDataWithInnerEntries, so it reports no dependencies.
/// </summary>
public sealed class ProjectDocumentationSetMarksData
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectDocumentationSetMarksData"/>
    /// class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="marks"/> is not initialized.
    /// </exception>
    public ProjectDocumentationSetMarksData(ConstantList<string> marks)
    {
        // Rejects a default ConstantList struct; an empty valid list is allowed.
        Guard.ThrowIf.Argument.IsStructNotInitialized(marks.IsValid, nameof(marks));

        Marks = marks;
    }
    
    public ConstantList<string> Marks { get; }
}
