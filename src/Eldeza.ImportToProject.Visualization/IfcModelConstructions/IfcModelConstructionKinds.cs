/*
 * Only Building counts as a plan unit; Level and ConstructionPart do not, and any other kind value
 * throws InvalidEnumArgumentException, so a new kind needs a case here.
 */
using System.ComponentModel;
using ModelConstructionKind = Eldeza.ModelsRepository.BasicData.Constructions.ConstructionKind;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions
{
    internal static class IfcModelConstructionKinds
    {
        public static bool IsPlanUnit(ModelConstructionKind kind)
        {
            return kind switch
            {
                ModelConstructionKind.Building => true,
                ModelConstructionKind.Level => false,
                ModelConstructionKind.ConstructionPart => false,
                _ => throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(ModelConstructionKind)),
            };
        }
    }
}
