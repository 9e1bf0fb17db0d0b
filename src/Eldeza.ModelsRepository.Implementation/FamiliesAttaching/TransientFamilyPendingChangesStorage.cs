/*
 * Collects pending transient property changes for TFacade and applies them to a product instance
 * in one pass. Setters add changes keyed by field id, and MarkAttached records that the family
 * should exist. ApplyChanges either removes the family, or attaches it and brings every predefined
 * property in line with the collected changes.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using DataValueFieldId = Eldeza.ModelsRepository.DataProvider.DataValueFieldId;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

[NeedDiagnosticLogging(DeepParameterInspection = true)]
internal sealed class TransientFamilyPendingChangesStorage<TFacade> : ITransientFamilyPendingChangesStorage
    where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
{
    /// <summary>
    /// Created on the first change, so a storage with no changes holds null.
    /// </summary>
    private Dictionary<DataValueFieldId, TransientFamilyPendingChange>? _pendingChanges;
    /// <summary>
    /// Only ever set to true; once marked, the storage stays attached.
    /// </summary>
    private bool _isAttached;

    public void SetPendingChange(DataValueFieldId fieldId, TransientFamilyPendingChange change)
    {
        (_pendingChanges ??= new Dictionary<DataValueFieldId, TransientFamilyPendingChange>())[fieldId] = change;
    }

    public void MarkAttached()
    {
        _isAttached = true;
    }

    public void ApplyChanges(IProductInstance productInstance)
    {
        // Without MarkAttached, any collected changes are ignored and the family is removed.
        if (!_isAttached)
        {
            productInstance.RemoveTransientFamilyAndClearTransientValues<TFacade>();
            return;
        }

        var transientFamily = productInstance.GetOrAttachTransientFamily<TFacade>();
        var family = transientFamily.AsRepositoryObject();
        var propertyDescriptions = ReadOnlyListStatic.ToReadOnly(family.PredefinedFamilyDescription.PredefinedProperties);

        if (_pendingChanges == null)
        {
            foreach (var propertyDescription in propertyDescriptions)
            {
                family.ClearTransientValue(propertyDescription.PropertyId);
            }

            return;
        }

        // Example: with predefined properties A, B and C and a change only for B, B's change is
        // applied while A and C lose their transient values.
        foreach (var propertyDescription in propertyDescriptions)
        {
            if (_pendingChanges.TryGetValue(propertyDescription.PropertyId, out var change))
            {
                change.Apply(family.GetProperty(propertyDescription.PropertyId));
            }
            else
            {
                family.ClearTransientValue(propertyDescription.PropertyId);
            }
        }
    }
}
