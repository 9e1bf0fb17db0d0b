/*
 * Extension methods that copy display traits onto a CAD entity. SetTraits transfers colour,
 * transparency, layer, line type and line weight from the collected export traits, while
 * SetByBlockTraits sets colour, transparency and line weight to by-block modes.
 */
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.SubEntityTraits;

static class CadDbEntityExtension
{
    public static void SetTraits(this ICadDbEntity entity, IGiSubEntityTraitsForExport giSubEntityTraits)
    {
        Guard.ThrowIf.Argument.IsNull(giSubEntityTraits, nameof(giSubEntityTraits));
        Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));

        entity.SetColor(giSubEntityTraits.Color);
        entity.SetTransparency(giSubEntityTraits.Transparency);

        // A null layer or line type id is skipped, so the entity keeps its current value; colour,
        // transparency and line weight are always applied.
        if (!giSubEntityTraits.LayerId.IsNull)
            entity.SetLayer(giSubEntityTraits.LayerId, isValid: true);

        if (!giSubEntityTraits.LineTypeId.IsNull)
            entity.SetLineType(giSubEntityTraits.LineTypeId, isValid: true);

        entity.SetLineWeight(giSubEntityTraits.LineWeight, isValid: true);
    }

    public static void SetByBlockTraits(this ICadDbEntity entity)
    {
        Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));

        entity.SetColor(new Color(128, 128, 128, ColorMode.ByBlock));
        entity.SetTransparency(Transparency.ByBlock());
        entity.SetLineWeight(new LineWeight(LineWeightValue.Thin000, LineWeightMode.ByBlock), isValid: true);
    }
}
