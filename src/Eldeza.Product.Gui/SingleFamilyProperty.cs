/*
 * Pairs a family id with a property description as an immutable value with record equality.
 */
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Product.Gui
{
    public readonly record struct SingleFamilyProperty(FamilyId OwnerFamilyId, IPropertyDescriptionData PropertyDescription);
}
