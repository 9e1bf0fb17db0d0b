/*
 * Value-equal record holding one custom family property's id, field data, owning family
 * description, data type and name.
 */
using System;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

[PublicAPI]
internal sealed record CustomFamilyPropertyDescriptionData(
        InstanceId Id,
        ValueField.ValueFieldData FieldData,
        ICustomFamilyDescriptionData FamilyDescription,
        DataTypeId DataTypeId,
        String Name
    ) :
    ICustomFamilyPropertyDescriptionData
{
    /// <summary>
    /// Returns the stored custom family description where the base interface asks for the wider
    /// type.
    /// </summary>
    IFamilyDescriptionData IPropertyDescriptionData.FamilyDescription =>
        FamilyDescription;
}
