/*
 * Immutable settings for an IFC export: the target IFC version, sets of object and system instance
 * ids to leave out, and an optional export profile selection.
 */
using Eldeza.Functional;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Import.Commands;

public sealed class IfcExportParameters
{
  public IfcExportParameters(
    IfcVersion ifcVersion,
    ConstantSet<InstanceId> excludedObjects,
    ConstantSet<InstanceId> excludedSystems,
    Optional<IfcExportProfileSelection> profileSelection)
  {
    // Both sets must be initialized structs; a default-constructed set throws, while an
    // initialized empty one passes.
    Guard.ThrowIf.Argument.IsStructNotInitialized(excludedObjects.IsValid);
    Guard.ThrowIf.Argument.IsStructNotInitialized(excludedSystems.IsValid);

    IfcVersion = ifcVersion;
    ExcludedObjects = excludedObjects;
    ExcludedSystems = excludedSystems;
    ProfileSelection = profileSelection;
  }

  public IfcVersion IfcVersion { get; }

  public ConstantSet<InstanceId> ExcludedObjects { get; }

  public ConstantSet<InstanceId> ExcludedSystems { get; }

  public Optional<IfcExportProfileSelection> ProfileSelection { get; }
}
