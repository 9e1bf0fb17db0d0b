/*
 * A selectable specification item with a required string id and a list of the groups it contains.
 */
using System.Collections.Generic;

namespace Eldeza.Specification.Visualization.ViewModel;

internal sealed class SpecificationChapter : ISpecificationItem
{
    /// <summary>
    /// The list starts empty and has no setter, so callers fill this same list instance.
    /// </summary>
    internal List<SpecificationGroup> SpecificationGroups { get; } = new List<SpecificationGroup>();

    internal SpecificationChapter(string id)
    {
        Guard.ThrowIf.Argument.IsNull(id, nameof(id));
        Id = id;
    }

    internal string Id { get; }

    internal bool IsSelected { get; set; }
}
