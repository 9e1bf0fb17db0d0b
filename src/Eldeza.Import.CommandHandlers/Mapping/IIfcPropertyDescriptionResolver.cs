using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.IfcMapping;

namespace Eldeza.Import.CommandHandlers.Mapping;

/// <summary>
/// Finds or creates the family property that receives an IFC property no mapping covers.
/// </summary>
internal interface IIfcPropertyDescriptionResolver
{
    /// <summary>
    /// The family and property for the IFC property, created through the write access when missing.
    /// </summary>
    FromIfcFamilyProperty GetOrCreatePropertyDescription(RepositoryWriteAccess access, TypedIfcPropertyInfo typedIfcPropertyInfo);
}
