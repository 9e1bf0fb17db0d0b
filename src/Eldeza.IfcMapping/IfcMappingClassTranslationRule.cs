/*
 * Describes one class translation rule: a named, numbered rule that sends objects of an IFC class
 * through an instance translation rule, limited by an ordered list of instance filters. It is
 * immutable once built. Equals and GetHashCode cover the same six values, so equal rules always
 * hash alike and can serve as dictionary or set keys.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.Constant.List;



namespace Eldeza.IfcMapping;

public sealed partial class IfcMappingClassTranslationRule : IIfcMappingClassTranslationRule, IEquatable<IfcMappingClassTranslationRule>
{
  /// <summary>
  /// Kept in the order given, and that order takes part in equality.
  /// </summary>
  private readonly ConstantList<IIfcMappingInstanceFilter> _filters;

  public IfcMappingClassTranslationRule([DisallowNull] IfcMappingClassTranslationRuleId? id,
                                        [DisallowNull] string name,
                                        IfcObjectClass ifcObjectClass,
                                        IIfcMappingInstanceTranslationRule instanceTranslationRule,
                                        ConstantList<IIfcMappingInstanceFilter> instanceFilters,
                                        int serialNumber)
  {
    Guard.ThrowIf.Argument.IsNull(name);
    Guard.ThrowIf.Argument.IsNull(instanceTranslationRule);
    // IsValid is used to check that the filter list struct is not a default value; id,
    // ifcObjectClass and serialNumber are stored without checks.
    Guard.ThrowIf.Argument.IsStructNotInitialized(instanceFilters.IsValid, nameof(instanceFilters));

    Id = id;
    Name = name;
    SerialNumber = serialNumber;
    IfcObjectClass = ifcObjectClass;
    InstanceTranslationRule = instanceTranslationRule;
    _filters = instanceFilters;
  }

  [DisallowNull]
  public IfcMappingClassTranslationRuleId? Id { get; }

  public string Name { get; }

  public int SerialNumber { get; }

  public IfcObjectClass IfcObjectClass { get; }

  public IIfcMappingInstanceTranslationRule InstanceTranslationRule { get; }


  /// <summary>
  /// Returns the stored list itself; no copy is made here.
  /// </summary>
  public ConstantList<IIfcMappingInstanceFilter> GetFilters() =>
    _filters;


  /// <summary>
  /// Name is compared ordinally; the filters are compared in order.
  /// </summary>
  public bool Equals(IfcMappingClassTranslationRule? other) =>
    other is not null && Id == other.Id && string.Equals(Name, other.Name, StringComparison.Ordinal) &&
    SerialNumber == other.SerialNumber && IfcObjectClass.Equals(other.IfcObjectClass) &&
    InstanceTranslationRule.Equals(other.InstanceTranslationRule) && _filters.SequenceEqual(other._filters);


  public override bool Equals(object? obj) =>
    ReferenceEquals(this, obj) || (obj is IfcMappingClassTranslationRule x && Equals(x));


  /// <summary>
  /// Name is hashed ordinally to match the ordinal comparison in Equals. SerialNumber takes part as
  /// well, so two rules that differ only in serial number are unequal and usually hash differently.
  /// </summary>
  public override int GetHashCode() =>
    HashCode.Combine(Id, Name.GetHashCode(StringComparison.Ordinal), SerialNumber, IfcObjectClass,
                     InstanceTranslationRule, ConstantListUtils.GetHashCode(_filters));
}


public readonly record struct IfcMappingClassTranslationRuleId(FamilyId Id);
