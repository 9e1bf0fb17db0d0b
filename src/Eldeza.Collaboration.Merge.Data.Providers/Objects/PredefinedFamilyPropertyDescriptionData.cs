/*
 * Value-equal record for a predefined family property: its field data, owning predefined family
 * description and name, without an instance id.
 */
using System;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

[PublicAPI]
internal sealed record PredefinedFamilyPropertyDescriptionData(
        ValueField.ValueFieldData FieldData,
        IPredefinedFamilyDescriptionData FamilyDescription,
        String Name
    ) :
    IPredefinedFamilyPropertyDescriptionData
{
    /// <summary>
    /// Returns the stored predefined description as the base type.
    /// </summary>
    IFamilyDescriptionData IPropertyDescriptionData.FamilyDescription =>
        FamilyDescription;
}
