/*
 * Immutable bundle of a resolved mapping profile with its element and property export modes, built
 * by IfcExportProfileSelection.WithProfile or directly.
 */
using Prisarix.Collections;

namespace Eldeza.IfcMapping;

public sealed class IfcExportProfileSettings
{
  public IfcExportProfileSettings(IIfcMappingProfile profile, IfcElementsExportMode elementsExportMode,
                                  IfcPropertiesExportMode propertiesExportMode)
  {
    // Only the profile is checked; the two modes are stored as given.
    Guard.ThrowIf.Argument.IsNull(profile);
    Profile = profile;
    ElementsExportMode = elementsExportMode;
    PropertiesExportMode = propertiesExportMode;
  }

  public IIfcMappingProfile Profile { get; }
  public IfcElementsExportMode ElementsExportMode { get; }
  public IfcPropertiesExportMode PropertiesExportMode { get; }
}
