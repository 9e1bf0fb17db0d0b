/*
 * Immutable record of an imported IFC project: its id, source file path, the file's last known
 * write time, the mapping profile and the excluded IFC classes. Equality is written by hand so the
 * excluded classes are compared by content as a set, not through the set's own Equals.
 */
using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal sealed record IfcModelInfo
{
    public IfcModelInfo(ImportedIfcProjectId ifcProjectId, IfcModelFilePath filePath, DateTime lastKnownFileWriteTime,
        Optional<ProductId> mappingProfileId, ConstantSet<string> excludedIfcClasses)
    {
        Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
        // A default, uninitialised ConstantSet struct is rejected, so callers pass
        // ConstantSet<string>.Empty when nothing is excluded.
        Guard.ThrowIf.Argument.IsStructNotInitialized(excludedIfcClasses.IsValid, nameof(excludedIfcClasses));

        IfcProjectId = ifcProjectId;
        FilePath = filePath;
        LastKnownFileWriteTime = lastKnownFileWriteTime;
        MappingProfileId = mappingProfileId;
        ExcludedIfcClasses = excludedIfcClasses;
    }

    public ImportedIfcProjectId IfcProjectId { get; }

    public IfcModelFilePath FilePath { get; }

    public DateTime LastKnownFileWriteTime { get; }

    public Optional<ProductId> MappingProfileId { get; }

    public ConstantSet<string> ExcludedIfcClasses { get; }

    public bool Equals(IfcModelInfo? other)
    {
        if (ReferenceEquals(this, other))
            return true;

        if (other is null)
            return false;

        return IfcProjectId.Equals(other.IfcProjectId)
            && FilePath.Equals(other.FilePath)
            && LastKnownFileWriteTime.Equals(other.LastKnownFileWriteTime)
            && MappingProfileId.Equals(other.MappingProfileId)
            && ExcludedIfcClasses.SetEquals(other.ExcludedIfcClasses);
    }

    public override int GetHashCode()
    {
        // A content-based hash of the set keeps GetHashCode consistent with the SetEquals
        // comparison in Equals.
        return HashCode.Combine(
            IfcProjectId,
            FilePath,
            LastKnownFileWriteTime,
            MappingProfileId,
            ConstantSetUtils.GetHashCode(ExcludedIfcClasses));
    }
}
