using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of a filter by the object a property filter's field refers to; its family filters nest one step down.
/// </summary>
[PredefinedFamily("{7AC7D015-42DC-4988-8888-E45C25CF439B}", "IfcMappingFilterByReferencedObject")]
public interface IIfcMappingFilterByReferencedObject : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    [FamilyProperty(nameof(OwningPropertyFilterId), nameof(OwningPropertyFilterId), "IfcMappingFilterByReferencedObject", PropertyEditMode.Hidden)]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId OwningPropertyFilterId { get; }
}
