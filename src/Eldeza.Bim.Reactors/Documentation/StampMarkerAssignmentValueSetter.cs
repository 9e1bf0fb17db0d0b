/*
 * Records which owner and field a numbered stamp marker belongs to, as an entry family on the
 * product that owns the stamp template family. SetValue finds the template family and its owner
 * and returns silently if either lookup fails. It then reuses a marker map entry with the same
 * marker number or adds a new one, and writes the owner and field id onto that entry. Repeated
 * calls for one marker number therefore update a single entry instead of adding more.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class StampMarkerAssignmentValueSetter
                                        : ICustomPropertyInstanceValueSetter
{
  private readonly FamilyId _stampTemplateFamilyId;


  public StampMarkerAssignmentValueSetter(
                                 FamilyId stampTemplateFamilyId)
  {
    _stampTemplateFamilyId = stampTemplateFamilyId;
  }


  public bool IsReadOnlyForced()
  {
    return false;
  }


  public void SetValue(object value,
                       RepositoryWriteAccess writeAccess)
  {
    Guard.ThrowIf.Argument.IsNull(value);

    if (!writeAccess.TryGetPredefinedFamily(_stampTemplateFamilyId, out IPredefinedFamily? family)
        || !family.TryGetFamilyOwner(out OneOfFamilyOwners familyOwner))
    {
      return;
    }

    var markerAssignment = (StampMarkerAssignment)value;

    IProduct component   = familyOwner.AsProduct();

    // A new entry receives its marker number only here, at creation; an existing entry already
    // carries the matching number.
    if (!TryGetEntryFamily(component, markerAssignment.MarkerNumber, out ProductPredefinedFamily<IStampMarkerMapEntry> entryFamily))
    {
      entryFamily = component.AddPredefinedFamily<IStampMarkerMapEntry>();
      entryFamily.EditableFacade().SetProperty(entry => entry.MarkerNumber, markerAssignment.MarkerNumber);
    }

    entryFamily.EditableFacade()
      .SetProperty(entry => entry.Owner,   markerAssignment.Owner)
      .SetProperty(entry => entry.FieldId, markerAssignment.FieldId);
  }


  private static bool TryGetEntryFamily(IProduct component, int markerNumber,
                        out ProductPredefinedFamily<IStampMarkerMapEntry> entryFamily)
  {
    bool anyFamilyFound = false;
    entryFamily = default;

    // If there is more than one family with the same marker number then the family with the smallest
    // data object id is returned.

    foreach (ProductPredefinedFamily<IStampMarkerMapEntry> candidateEntryFamily
                               in component.GetPredefinedFamilies<IStampMarkerMapEntry>())
    {
      if (candidateEntryFamily.Facade().MarkerNumber != markerNumber)
        continue;

      // Trace for two matches with ids 7 then 3: after 7 is taken, 7 < 3 is false, so 3 replaces
      // it. The smallest id survives whatever the enumeration order, and an equal id also replaces
      // the held entry.
      if (anyFamilyFound && entryFamily.Id.DataObjectId.Id < candidateEntryFamily.Id.DataObjectId.Id)
        continue;

      entryFamily   = candidateEntryFamily;
      anyFamilyFound = true;
    }

    return anyFamilyFound;
  }
}
