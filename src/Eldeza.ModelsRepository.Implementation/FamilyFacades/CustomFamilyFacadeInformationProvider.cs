/*
 * Describes a custom family facade interface. Its facade id comes from the interface's
 * CustomFamilyFacadeAttribute, and each public property gathered by FamilyFacadeHelper, inherited
 * interfaces included, is paired with the field id from its CustomFamilyPropertyAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation.DataSchema;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal sealed class CustomFamilyFacadeInformationProvider : IFamilyFacadeInformationProvider
{
    public CustomFamilyFacadeInformationProvider(Type ifaceType)
    {
        Guard.ThrowIf.Argument.IsNull(ifaceType);

        IfaceType = ifaceType;
        FacadeId = ifaceType.GetCustomAttributeOrThrow<CustomFamilyFacadeAttribute>().FacadeId;
        // The property list is built once here, in the order FamilyFacadeHelper returns, and is
        // not recomputed.
        FacadePropertiesInfo = FamilyFacadeHelper.GetPublicProperties(IfaceType)
            .Select(property => new CustomFamilyFacadePropertyInformationProvider(
                new DataValueFieldId(property.GetCustomAttributeOrThrow<CustomFamilyPropertyAttribute>().PropertyId),
                property))
            .ToList();
    }

    public FamilyFacadeId FacadeId { get; }

    public Type IfaceType { get; }

    public IReadOnlyList<IFacadePropertyInformationProvider> FacadePropertiesInfo { get; }
}
