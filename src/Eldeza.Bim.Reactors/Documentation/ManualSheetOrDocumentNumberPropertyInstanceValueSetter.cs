/*
 * Writes a manually entered sheet or document number into the numbered documentation sheet family
 * given at construction. SetValue looks up that family through the write access and does nothing
 * if it is absent. Otherwise it clears the NumberOverride property for empty text or stores the
 * text as is.
 */
using System.Linq.Expressions;

using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class ManualSheetOrDocumentNumberPropertyInstanceValueSetter
                                      : ICustomPropertyInstanceValueSetter
{
  private readonly FamilyId _familyId;


  public ManualSheetOrDocumentNumberPropertyInstanceValueSetter(
                                                        FamilyId familyId)
  {
    _familyId = familyId;
  }


  public bool IsReadOnlyForced()
  {
    return false;
  }


  public void SetValue(object value,
                       RepositoryWriteAccess writeAccess)
  {
    Guard.ThrowIf.Argument.IsNull(value);

    // A missing family is not an error, so the call returns without writing anything.
    if (!writeAccess.TryGetPredefinedFamily(_familyId, out IPredefinedFamily? family))
      return;

    IFamilyFacadePropertiesSetter<INumberedDocumentationSheetBase> sheet =
                                                       family.AsEditable<INumberedDocumentationSheetBase>();
    // The cast throws InvalidCastException if value is not a string. "-" gets no special case here
    // and is stored like any other non-empty text.
    string sheetNumberOverride = (string)value;

    // Manual numbering rule:
    // - empty string = NONE => automatic numbering is used
    // - non-empty string = concrete manual number
    // - "-" = NOT counted
    if (sheetNumberOverride.Length == 0)
      sheet.ClearValue(sheet => sheet.NumberOverride);
    else
      sheet.SetProperty(sheet => sheet.NumberOverride, sheetNumberOverride);
  }
}
