using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

internal sealed partial class VolumeProductInstanceGripProvider
{
    /// <summary>
    /// A grip family of the instance gives a grip at its origin, placed by the instance's transformation, under the
    /// family's id; any other family, or a grip family whose data is missing, gives none.
    /// </summary>
    private static InstanceGrip? GetGripFromFamilyData(IDataCacheEntry<IDrawableFamilyData> familyData, TransformationMatrix transformation)
    {
        if (familyData is not IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceGrip>> spaceGripCacheEntry ||
            ExtractTranslationOrDefault(spaceGripCacheEntry) is not { } translation)
        {
            return null;
        }

        return new InstanceGrip(familyData.Id, 0, transformation.Transform(translation), GripMode.Translation);
    }
}
