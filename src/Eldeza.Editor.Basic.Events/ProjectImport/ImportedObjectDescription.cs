/*
 * Defines two description types for imported objects. The base type needs a name, and its category
 * list may be null. The repository variant adds an instance id and needs the categories.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.ProjectImport;

public class ImportedObjectDescription
{
    /// <summary>
    /// If categories is omitted, Categories stays null, so readers of the base type must allow for
    /// that.
    /// </summary>
    public ImportedObjectDescription(string name, IReadOnlyList<CategoryName> categories = null)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Name = name;
        Categories = categories;
    }

    public string Name { get; }
    public IReadOnlyList<CategoryName> Categories { get; }
}

public sealed class ImportedRepositoryObjectDescription : ImportedObjectDescription
{
    public ImportedRepositoryObjectDescription(
        string name,
        InstanceId id,
        IReadOnlyList<CategoryName> categories) : base(name, categories)
    {
        // The base constructor has already stored the categories before this check runs. The name
        // check repeats the one in the base.
        Guard.ThrowIf.Argument.IsNull(categories, nameof(categories));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Id = id;
    }

    public InstanceId Id { get; }
}
