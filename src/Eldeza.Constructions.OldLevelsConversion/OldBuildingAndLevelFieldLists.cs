/*
 * Rewrites lists of field ids from the old level and building families without copying a list when
 * nothing in it changes. One overload hands each nested field id to
 * OldBuildingAndLevelNestedFieldIdRewriter; the other hands each plain field to
 * OldBuildingAndLevelFieldReplacements.TryRewriteField. Both start a copy only at the first
 * rewritten entry, seed it with the untouched entries before it, and then append every later
 * entry, rewritten or not. Fields the rewriter reports as not rewritable go into the caller's
 * notRewrittenFields builder, and each overload returns true only when at least one entry was
 * rewritten.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Constructions.OldLevelsConversion;

internal static class OldBuildingAndLevelFieldLists
{
    internal static bool TryRewrite(
        OldBuildingAndLevelFieldReplacements fieldReplacements,
        ReadOnlyList<NestedFamilyFieldIdInHierarchy> nestedFieldIds,
        ConstantList<OldFamilyField>.Builder notRewrittenFields,
        out ConstantList<NestedFamilyFieldIdInHierarchy> rewrittenNestedFieldIds)
    {
        Guard.ThrowIf.Argument.IsNull(fieldReplacements, nameof(fieldReplacements));
        Guard.ThrowIf.Argument.IsStructNotInitialized(nestedFieldIds.IsValid, nameof(nestedFieldIds));

        // Stays default until the first rewrite, so a list with no rewritable entries never
        // allocates a copy.
        var nestedFieldIdsCopy = default(ConstantList<NestedFamilyFieldIdInHierarchy>.Builder);
        var hasRewrittenFields = false;
        for (var i = 0; i < nestedFieldIds.Count; ++i)
        {
            var nestedFieldId = nestedFieldIds[i];
            if (OldBuildingAndLevelNestedFieldIdRewriter.TryRewrite(
                fieldReplacements,
                nestedFieldId,
                startsAtLevel: false,
                out var rewrittenNestedFieldId,
                out var notRewrittenField))
            {
                if (!hasRewrittenFields)
                {
                    // Seeds the copy with the unchanged prefix: for entries [a, b, c] where only b
                    // is rewritten, i is 1, so the copy starts as [a], gets b' appended here, and
                    // c is appended unchanged below.
                    nestedFieldIdsCopy = ListCopies.CopyFirst(nestedFieldIds, i);
                    hasRewrittenFields = true;
                }

                nestedFieldIdsCopy!.Add(rewrittenNestedFieldId);
                continue;
            }

            // Unmappable fields are collected whether or not other entries were rewritten, so the
            // caller sees them even when this returns false.
            if (notRewrittenField is not null)
            {
                notRewrittenFields.Add(new OldFamilyField(notRewrittenField.FacadeId, notRewrittenField.FieldId));
            }

            // Before the first rewrite, unchanged entries are not stored: the prefix copy adds
            // them later if a rewrite follows.
            if (hasRewrittenFields)
            {
                nestedFieldIdsCopy!.Add(nestedFieldId);
            }
        }

        // On false the out list is default, so callers must check the return value before using
        // it.
        rewrittenNestedFieldIds = hasRewrittenFields ? nestedFieldIdsCopy!.MoveToConstant() : default;
        return hasRewrittenFields;
    }

    internal static bool TryRewrite(
        OldBuildingAndLevelFieldReplacements fieldReplacements,
        ReadOnlyList<FamilyFieldIdInHierarchy> fields,
        ConstantList<OldFamilyField>.Builder notRewrittenFields,
        out ConstantList<FamilyFieldIdInHierarchy> rewrittenFields)
    {
        Guard.ThrowIf.Argument.IsNull(fieldReplacements, nameof(fieldReplacements));
        Guard.ThrowIf.Argument.IsStructNotInitialized(fields.IsValid, nameof(fields));

        var fieldsCopy = default(ConstantList<FamilyFieldIdInHierarchy>.Builder);
        var hasRewrittenFields = false;
        for (var i = 0; i < fields.Count; ++i)
        {
            var field = fields[i];
            // Same lazy-copy scheme as the nested overload, but each field is checked directly
            // against the replacement tables.
            if (fieldReplacements.TryRewriteField(field, out var rewrittenField, out var notRewrittenField))
            {
                if (!hasRewrittenFields)
                {
                    fieldsCopy = ListCopies.CopyFirst(fields, i);
                    hasRewrittenFields = true;
                }

                fieldsCopy!.Add(rewrittenField);
                continue;
            }

            if (notRewrittenField is not null)
            {
                notRewrittenFields.Add(new OldFamilyField(notRewrittenField.FacadeId, notRewrittenField.FieldId));
            }

            if (hasRewrittenFields)
            {
                fieldsCopy!.Add(field);
            }
        }

        rewrittenFields = hasRewrittenFields ? fieldsCopy!.MoveToConstant() : default;
        return hasRewrittenFields;
    }
}
