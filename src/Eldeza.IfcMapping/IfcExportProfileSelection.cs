/*
 * Records which export profile was chosen, by id, together with its element and property export
 * modes. WithProfile joins those modes to the loaded profile and yields the
 * IfcExportProfileSettings that export reads.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections;

namespace Eldeza.IfcMapping;

public sealed class IfcExportProfileSelection
{
  private readonly IfcElementsExportMode _elementsExportMode;
  private readonly IfcPropertiesExportMode _propertiesExportMode;


  public IfcExportProfileSelection(ProductId profileId, IfcElementsExportMode elementsExportMode,
                                   IfcPropertiesExportMode propertiesExportMode)
  {
    ProfileId = profileId;
    _elementsExportMode = elementsExportMode;
    _propertiesExportMode = propertiesExportMode;
  }

  public ProductId ProfileId { get; }

  /// <summary>
  /// Only the two modes carry over; the profile passed in is not matched against ProfileId here.
  /// </summary>
  public IfcExportProfileSettings WithProfile(IIfcMappingProfile profile)
  {
    Guard.ThrowIf.Argument.IsNull(profile);
    return new IfcExportProfileSettings(profile, _elementsExportMode, _propertiesExportMode);
  }
}
