/*
 * Read-only checks over a family composition. One maps the first property of each
 * parametric-graphic custom family to its evaluated value as text. The other reports single
 * families that appear more than once.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Set;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ModelsRepository;

public static class ReadOnlyFamilyCompositionExtensions
{
  public static Dictionary<string, string> EvaluateParametricGraphicVariables(this IReadOnlyFamilyComposition familyComposition)
  {
    Guard.ThrowIf.Argument.IsNull(familyComposition, nameof(familyComposition));
    var result = new Dictionary<string, string>();
    foreach (var customFamily in familyComposition.Families.OfType<IReadOnlyCustomFamily>())
    {
      if (customFamily.FamilyDescription.OptionType == CustomOptionType.FromParametricGraphic)
      {
        var firstProperty = customFamily.GetProperties().FirstOrDefault();
        if (firstProperty is not null)
        {
          // TryAdd keeps the first value for a property name, so a later family whose first
          // property has the same name is ignored rather than causing an exception.
          result.TryAdd(firstProperty.PropertyDescription.Name, firstProperty.Evaluate().Value.ToString()!);
        }
      }
    }
    return result;
  }

  public static Optional<ConstantSet<FamilyFacadeId>> BuildFamilyExclusivityViolations(this IReadOnlyFamilyComposition familyInstanceComposition)
  {
    Guard.ThrowIf.Argument.IsNull(familyInstanceComposition, nameof(familyInstanceComposition));
    // The builder is created only at the first duplicate, so a composition without violations
    // allocates no set.
    var violations = Optional<ConstantSet<FamilyFacadeId>.Builder>.None;
    var usedFamilyIds = new HashSet<FamilyFacadeId>();
    foreach (var familyInstance in familyInstanceComposition.Families)
    {
      var description = familyInstance.FamilyDescription;
      if (description.IsSingleFamily)
      {
        var familyId = description.FacadeId;
        if (!usedFamilyIds.Add(familyId))
        {
          if (!violations.HasValue)
          {
            violations = ConstantSet.CreateBuilder<FamilyFacadeId>();
          }
          violations.Value.Add(familyId);
        }
      }
    }
    // Example: single families A, B, A, A yield a set that holds A once. When there are no
    // duplicates the result is None rather than an empty set.
    return !violations.HasValue
      ? Optional<ConstantSet<FamilyFacadeId>>.None
      : violations.Value.MoveToConstant();
  }
}
