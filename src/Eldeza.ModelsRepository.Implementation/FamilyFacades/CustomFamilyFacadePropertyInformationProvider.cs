/*
 * Pairs a custom facade property with the data field id it is stored under.
 */
using System;
using System.Reflection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal sealed class CustomFamilyFacadePropertyInformationProvider : IFacadePropertyInformationProvider
{
    public CustomFamilyFacadePropertyInformationProvider(DataValueFieldId propertyId, PropertyInfo propertyInfo)
    {
        Guard.ThrowIf.Argument.IsNull(propertyId);
        Guard.ThrowIf.Argument.IsNull(propertyInfo);

        PropertyId = propertyId;
        PropertyInfo = propertyInfo;
    }

    public DataValueFieldId PropertyId { get; }

    public PropertyInfo PropertyInfo { get; }
    
    /// <summary>
    /// Custom properties are stored as their declared type, so the serialized type and the property
    /// type are always the same and no converter between different types is needed.
    /// </summary>
    public Type SerializedValueType => PropertyInfo.PropertyType;
}
