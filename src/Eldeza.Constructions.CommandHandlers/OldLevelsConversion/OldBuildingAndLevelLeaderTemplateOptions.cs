/*
 * Swaps a template's old building and level families for their replacing leader template options
 * and returns a map from each replaced family's data object id to the replacement's details. The
 * template itself is not cleared of the old families here: they are added to optionsToRemove for
 * the caller to remove.
 */
using Eldeza.Constructions.OldLevelsConversion;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Linq;


namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion
{
    internal static class OldBuildingAndLevelLeaderTemplateOptions
    {
        internal static ConstantDictionary<RepositoryObjectId, OldBuildingAndLevelFormulas.ReplacedFamily> Replace(
            IProduct template,
            OldBuildingAndLevelFieldReplacements fieldReplacements,
            OldBuildingAndLevelFormulas formulas,
            IConcurrentFamilyFacadeSchema schema,
            List<ProductFamily> optionsToRemove)
        {
            ThrowIf.Argument.IsNull(template, nameof(template));
            ThrowIf.Argument.IsNull(fieldReplacements, nameof(fieldReplacements));
            ThrowIf.Argument.IsNull(formulas, nameof(formulas));
            ThrowIf.Argument.IsNull(schema, nameof(schema));
            ThrowIf.Argument.IsNull(optionsToRemove, nameof(optionsToRemove));
            IReadOnlyProduct readOnlyTemplate = template.AsReadOnly();
            FamilyFacadeId newHeightFacadeId = schema.GetPredefinedFamilyDescriptionId<IHeightFromLevelMark>();
            ConstantDictionary<RepositoryObjectId, OldBuildingAndLevelFormulas.ReplacedFamily>.Builder replacedFamilies =
                ConstantDictionary.CreateBuilder<RepositoryObjectId, OldBuildingAndLevelFormulas.ReplacedFamily>();
            // The loop runs over a copy because GetOrAddFamily below can add families to the
            // template while it runs.
            foreach (ProductFamily family in template.Families.ToList())
            {
                FamilyFacadeId facadeId = family.FamilyDescription.FacadeId;
                if (!fieldReplacements.IsOldFamily(facadeId))
                {
                    continue;
                }

                // Old families with no replacing leader template option are left in place and not
                // queued for removal.
                if (!fieldReplacements.TryGetReplacingLeaderTemplateOption(facadeId, out FamilyFacadeId newFacadeId))
                {
                    continue;
                }

                // The family is queued before the height check below, so a height family that gets
                // skipped is still removed, only without a replacement.
                optionsToRemove.Add(family);
                // A family on the height-from-level-mark facade is replaced only when the
                // template's formulas refer to it.
                if (facadeId.Equals(newHeightFacadeId) &&
                    !formulas.RefersToFamily(readOnlyTemplate, family.AsReadOnly()))
                {
                    continue;
                }

                IPredefinedFamilyDescription newFamilyDescription = schema.GetPredefinedFamilyDescription(newFacadeId);
                // If the template already has the new option, that family is reused, so two old
                // families can map to the same new family id.
                ProductFamily newFamily = template.GetOrAddFamily(newFamilyDescription, out bool _);
                replacedFamilies.Add(family.Id.DataObjectId, new OldBuildingAndLevelFormulas.ReplacedFamily(facadeId, newFamily.Id.DataObjectId));
            }

            return replacedFamilies.MoveToConstant();
        }
    }
}
