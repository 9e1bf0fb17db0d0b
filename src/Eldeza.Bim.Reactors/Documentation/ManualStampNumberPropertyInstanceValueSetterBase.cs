/*
 * Shared base for setters that write a manually entered number onto a stamp family. SetValue
 * resolves the stamp by the id given at construction and does nothing if it cannot be found. It
 * sends empty text to ClearManualNumber and any other text to SetManualNumber, which subclasses
 * implement so that each targets one override property. Whether the property is reported as
 * read-only is fixed at construction.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Reactors.Documentation;

internal abstract class ManualStampNumberPropertyInstanceValueSetterBase
                                                    : ICustomPropertyInstanceValueSetter
{
  private readonly FamilyId _stampId;
  /// <summary>
  /// IsReadOnlyForced returns this unchanged; each subclass decides it, and the page number setter
  /// always passes false.
  /// </summary>
  private readonly bool _isReadOnlyForced;


  protected ManualStampNumberPropertyInstanceValueSetterBase(
                                               FamilyId stampId,
                                               bool isReadOnlyForced)
  {
    _stampId             = stampId;
    _isReadOnlyForced    = isReadOnlyForced;
  }


  protected abstract void ClearManualNumber(
                                 IFamilyFacadePropertiesSetter<IStamp> stamp);

  protected abstract void SetManualNumber(IFamilyFacadePropertiesSetter<IStamp> stamp,
                                          string manualNumber);


  public bool IsReadOnlyForced()
  {
    return _isReadOnlyForced;
  }


  public void SetValue(object value,
                       RepositoryWriteAccess writeAccess)
  {
    Guard.ThrowIf.Argument.IsNull(value);

    if (!writeAccess.TryGetPredefinedFamily(_stampId, out IPredefinedFamily? family))
      return;

    IFamilyFacadePropertiesSetter<IStamp> stamp = family.AsEditable<IStamp>();
    // The cast throws InvalidCastException for a non-string value before either hook runs, though
    // only after the stamp family has been found.
    string manualStampNumber                    = (string)value;

    // Manual numbering rule:
    // - empty string       = NONE   (clear manual override = automatic numbering for view / sheet)
    // - non-empty string   = concrete manual number
    if (manualStampNumber.Length == 0)
      ClearManualNumber(stamp);
    else
      SetManualNumber(stamp, manualStampNumber);
  }
}
