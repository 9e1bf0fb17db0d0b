/*
 * Implements both hooks of ManualStampNumberPropertyInstanceValueSetterBase so that the stamp's
 * SheetNumberOverride is cleared for empty input and set to the entered text otherwise.
 */
using System.Linq.Expressions;

using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class ManualStampSheetNumberPropertyInstanceValueSetter
                     : ManualStampNumberPropertyInstanceValueSetterBase
{
  /// <summary>
  /// The caller decides whether the sheet number is forced read-only. The flag passes unchanged to
  /// the base class, and IsReadOnlyForced reports it.
  /// </summary>
  public ManualStampSheetNumberPropertyInstanceValueSetter(
                                               FamilyId stampId,
                                               bool isReadOnlyForced)
    : base(stampId, isReadOnlyForced)
  {
  }


  protected override void ClearManualNumber(
                                 IFamilyFacadePropertiesSetter<IStamp> stamp)
  {
    Guard.ThrowIf.Argument.IsNull(stamp);

    stamp.ClearValue(stamp => stamp.SheetNumberOverride);
  }


  protected override void SetManualNumber(IFamilyFacadePropertiesSetter<IStamp> stamp,
                                          string manualNumber)
  {
    Guard.ThrowIf.Argument.IsNull(stamp);
    Guard.ThrowIf.Argument.IsNull(manualNumber);

    stamp.SetProperty(stamp => stamp.SheetNumberOverride, manualNumber);
  }
}
