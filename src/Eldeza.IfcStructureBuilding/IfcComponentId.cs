/*
 * Typed wrapper around the GUID that identifies an IFC component.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcStructureBuilding;

public readonly record struct IfcComponentId (IfcGuid IfcGuid);
