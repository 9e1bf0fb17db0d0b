/*
 * Implements both hooks of ManualStampNumberPropertyInstanceValueSetterBase so that the stamp's
 * PageNumberOverride is cleared for empty input and set to the entered text otherwise. The
 * property is never forced read-only.
 */
using System.Linq.Expressions;

using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class ManualStampPageNumberPropertyInstanceValueSetter
                     : ManualStampNumberPropertyInstanceValueSetterBase
{
  /// <summary>
  /// Page numbers are always editable, unlike sheet numbers, whose setter takes the read-only flag
  /// from its caller.
  /// </summary>
  public ManualStampPageNumberPropertyInstanceValueSetter(
                                               FamilyId stampId)
    : base(stampId, isReadOnlyForced: false)
  {
  }


  protected override void ClearManualNumber(
                                 IFamilyFacadePropertiesSetter<IStamp> stamp)
  {
    Guard.ThrowIf.Argument.IsNull(stamp);

    stamp.ClearValue(stamp => stamp.PageNumberOverride);
  }


  protected override void SetManualNumber(IFamilyFacadePropertiesSetter<IStamp> stamp,
                                          string manualNumber)
  {
    Guard.ThrowIf.Argument.IsNull(stamp);
    Guard.ThrowIf.Argument.IsNull(manualNumber);

    stamp.SetProperty(stamp => stamp.PageNumberOverride, manualNumber);
  }
}
