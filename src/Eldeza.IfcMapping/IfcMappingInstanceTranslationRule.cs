/*
 * Translates one object's properties to and from IFC for a given class. Export rules are looked up
 * by family field id. Import rules are kept as given, and the constructor also indexes them by
 * typed IFC property so that import can find a rule directly. That index is derived, so equality
 * and hashing use only the id, the class, the export rules and the import rule list, whose order
 * is ignored.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;



namespace Eldeza.IfcMapping;

public sealed class IfcMappingInstanceTranslationRule : IEquatable<IfcMappingInstanceTranslationRule>, IIfcMappingInstanceTranslationRule
{
  public IfcMappingInstanceTranslationRule(IfcMappingInstanceTranslationRuleId? id, IfcObjectClass ifcObjectClass,
                                           ConstantDictionary<FamilyFieldId, IIfcMappingPropertyExportTranslationRule> translationRulesToIfc,
                                           ConstantList<IIfcMappingPropertyImportTranslationRule> translationRulesFromIfc)
  {
    Guard.ThrowIf.Argument.IsStructNotInitialized(translationRulesFromIfc.IsValid, nameof(translationRulesFromIfc));
    Guard.ThrowIf.Argument.IsStructNotInitialized(translationRulesToIfc.IsValid, nameof(translationRulesToIfc));

    Id = id;
    IfcObjectClass = ifcObjectClass;
    TranslationToIfc = translationRulesToIfc;
    ImportTranslationRules = translationRulesFromIfc;

    // Builds the import lookup. Each enabled rule is keyed by its category, property name and
    // property type, so one name under two types yields two entries. Disabled rules stay in
    // ImportTranslationRules but get no entry.
    var builder = ConstantDictionary.CreateBuilder<TypedIfcPropertyInfo, IIfcMappingPropertyImportTranslationRule>(0);

    foreach (var rulesFromIfc in ImportTranslationRules)
    {
      if (!rulesFromIfc.IsMappingEnabled)
        continue;

      var property = new TypedIfcPropertyInfo(new IfcPropertyInfo(rulesFromIfc.IfcPropertyCategory, rulesFromIfc.IfcPropertyName.Name),
                                              rulesFromIfc.IfcPropertyType);
      builder.Add(property, rulesFromIfc);
    }

    TranslationFromIfc = builder.MoveToConstant();
  }

  public IfcMappingInstanceTranslationRuleId? Id { get; }

  public IfcObjectClass IfcObjectClass { get; }

  /// <summary>Правила перевода свойств экземпляра в свойства IFC.</summary>
  public ConstantDictionary<FamilyFieldId, IIfcMappingPropertyExportTranslationRule> TranslationToIfc { get; }
  public ConstantList<IIfcMappingPropertyImportTranslationRule> ImportTranslationRules { get; }
  public ConstantDictionary<TypedIfcPropertyInfo, IIfcMappingPropertyImportTranslationRule> TranslationFromIfc { get; }



  public bool Equals(IfcMappingInstanceTranslationRule? other)
  {
    if (other is null)
      return false;

    if (ReferenceEquals(this, other))
      return true;

    // Import rules compare as the same elements in any order, so a list [a, b] matches [b, a].
    // TranslationFromIfc is derived from that list and is not compared.
    if (Id == other.Id && IfcObjectClass.Equals(other.IfcObjectClass) && TranslationToIfc.ContentEqual(other.TranslationToIfc) &&
        ImportTranslationRules.SequenceContainsSameElements(other.ImportTranslationRules))
    {
      return true;
    }

    return false;
  }


  public override bool Equals(object? obj) =>
    ReferenceEquals(this, obj) || (obj is IfcMappingInstanceTranslationRule x && Equals(x));


  public override int GetHashCode() =>
    HashCode.Combine(Id, IfcObjectClass, TranslationToIfc.GetContentHashCode(), GetCollectionHashCodeIgnoreOrder(ImportTranslationRules));

  /// <summary>
  /// Combines element hashes by XOR, which ignores order and so matches
  /// SequenceContainsSameElements: hash(a) ^ hash(b) equals hash(b) ^ hash(a). An empty list gives
  /// 0, which is the same result the loop would give.
  /// </summary>
  private static int GetCollectionHashCodeIgnoreOrder(ConstantList<IIfcMappingPropertyImportTranslationRule> importTranslationRules)
  {
    if (importTranslationRules.IsEmpty)
      return 0;

    var hashCode = 0;
    foreach (var rule in importTranslationRules)
      hashCode ^= rule.GetHashCode();

    return hashCode;
  }
}


public readonly record struct IfcMappingInstanceTranslationRuleId(FamilyId Id);
