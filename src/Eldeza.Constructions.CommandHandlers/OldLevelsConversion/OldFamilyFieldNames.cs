/*
 * Builds readable names for OldFamilyField values from the predefined family schema and caches
 * them. Describe returns a cached name if one exists; otherwise it builds the name with
 * DescribeField and stores it.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Constructions.OldLevelsConversion;

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion
{
  internal sealed class OldFamilyFieldNames
  {
    private readonly IConcurrentFamilyFacadeSchema _schema;
    /// <summary>
    /// Cache keyed by field. Entries are never removed, so each field is looked up in the schema at
    /// most once per instance.
    /// </summary>
    private readonly Dictionary<OldFamilyField, ConversionSummary.QualifiedName> _nameByField
      = new Dictionary<OldFamilyField, ConversionSummary.QualifiedName>();

    internal OldFamilyFieldNames(IConcurrentFamilyFacadeSchema schema)
    {
      Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));
      _schema = schema;
    }

    internal ConversionSummary.QualifiedName Describe(OldFamilyField field)
    {
      if (!_nameByField.TryGetValue(field, out ConversionSummary.QualifiedName name))
      {
        name = DescribeField(field);
        _nameByField.Add(field, name);
      }
      return name;
    }

    private ConversionSummary.QualifiedName DescribeField(OldFamilyField field)
    {
      IPredefinedFamilyDescription family = _schema.GetPredefinedFamilyDescription(field.FacadeId);
      // If the field has a property id that the family knows, the name is that property's name
      // qualified by the family name. Otherwise the family name alone is used, with a null
      // qualifier.
      if (field.FieldId is not null
          && family.TryGetPropertyDescription(field.FieldId, out var property))
      {
        return new ConversionSummary.QualifiedName(property.Name, family.Name);
      }
      return new ConversionSummary.QualifiedName(family.Name, null);
    }
  }
}
