/*
 * Holds a set of instance ids in string form. Create builds the set from an initialized
 * ConstantSet of InstanceId values, and Contains tests an InstanceId against it by comparing its
 * ToString text.
 */
using Prisarix.StructLinq;

namespace Eldeza.ImportToProject.Visualization.UserData;

/// <summary>
/// InstanceIds has a public setter and the class has a parameterless constructor, so the set can be
/// assigned after construction, as Create does.
/// </summary>
internal sealed class ExcludedObjectsToIfcExport
{
    // Properties
    public global::System.Collections.Generic.HashSet<global::System.String> InstanceIds { get; set; } = new global::System.Collections.Generic.HashSet<global::System.String>();
    // Methods
    public ExcludedObjectsToIfcExport()
    {
    }
    public bool Contains(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        // Matching is by string form: an id matches when its ToString equals a stored string. If
        // InstanceIds has been set to null, the result is false instead of an exception.
        return this.InstanceIds?.Contains(id.ToString()) ?? false;
    }
    public static global::Eldeza.ImportToProject.Visualization.UserData.ExcludedObjectsToIfcExport Create(global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<global::Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds)
    {
        // Rejects an uninitialized ConstantSet, judged by its IsValid flag, before the set is
        // enumerated.
        global::Guard.ThrowIf.Argument.IsStructNotInitialized(instanceIds.IsValid, "instanceIds");
        var ids = default(global::System.Collections.Generic.HashSet<global::System.String>);
        // Each id becomes its ToString text. Ids with equal text collapse into one entry, because
        // the HashSet uses the default ordinal string comparison.
        ids = new global::System.Collections.Generic.HashSet<global::System.String>(global::Prisarix.StructLinq.StructEnumerableToSystemCollectionExtensions.ToList(instanceIds.Select<global::System.String>(new global::System.Func<global::Eldeza.ModelsRepository.DataProvider.InstanceId, global::System.String>((global::Eldeza.ModelsRepository.DataProvider.InstanceId item) => item.ToString()))));
        return new global::Eldeza.ImportToProject.Visualization.UserData.ExcludedObjectsToIfcExport() { InstanceIds = ids };
    }
}
