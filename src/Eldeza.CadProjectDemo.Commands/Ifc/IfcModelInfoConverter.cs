/*
 * Maps between IfcModelInfo and the serializable IfcModelInfoEntry. Reading is forgiving: an entry
 * that cannot be turned back into a valid record gives a false return instead of an exception.
 * Writing copies every field across.
 */
using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal static class IfcModelInfoConverter
{
    public static bool TryConvertFromEntry(IfcModelInfoEntry entry, [MaybeNullWhen(false)] out IfcModelInfo info)
    {
        Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));

        // Any one of these rejects the whole entry: an unparseable path, a missing or invalid
        // base64 project id, or a default write time.
        if (!IfcModelFilePath.TryCreate(entry.FilePath, out IfcModelFilePath? filePath))
        {
            info = null;
            return false;
        }

        string? base64IfcProjectGlobalId = entry.Base64IfcProjectGlobalId;
        if (base64IfcProjectGlobalId is null || !IfcGuid.TryCreateFromBase64String(
            base64IfcProjectGlobalId,
            out IfcGuid ifcGuid))
        {
            info = null;
            return false;
        }

        DateTime lastModifiedTime = entry.FileWriteTime;
        // A write time left at its default value is treated as never recorded.
        if (lastModifiedTime.Equals(default))
        {
            info = null;
            return false;
        }

        Optional<ProductId> mappingProfileId = entry.MappingProfileId.HasValue
            ? new(entry.MappingProfileId.Value)
            : Optional<ProductId>.None;

        // A missing set becomes Empty, and null or empty class names are dropped, so ["IfcWall",
        // "", null] yields {IfcWall}.
        ConstantSet<string> excludedIfcClasses = entry.ExcludedIfcClasses is null
            ? ConstantSet<string>.Empty
            : entry.ExcludedIfcClasses
                .Where(className => !string.IsNullOrEmpty(className))
                .ToConstantSet();

        info = new(new(ifcGuid), filePath, lastModifiedTime, mappingProfileId, excludedIfcClasses);
        return true;
    }

    public static IfcModelInfoEntry ConvertToEntry(IfcModelInfo info)
    {
        Guard.ThrowIf.Argument.IsNull(info, nameof(info));

        // The project id is stored in its base64 form and a missing mapping profile as null, which
        // TryConvertFromEntry reverses.
        IfcModelInfoEntry entry = new()
        {
            FilePath = info.FilePath.FullPath,
            Base64IfcProjectGlobalId = info.IfcProjectId.Value.ToBase64String(),
            FileWriteTime = info.LastKnownFileWriteTime,
            MappingProfileId = info.MappingProfileId.HasValue ? info.MappingProfileId.Value : null,
            ExcludedIfcClasses = info.ExcludedIfcClasses.ToHashSet(),
        };
        return entry;
    }
}
