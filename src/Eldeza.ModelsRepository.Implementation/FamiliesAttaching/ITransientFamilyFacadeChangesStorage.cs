/*
 * Declares storage for pending per-field changes of a transient family, which can be applied to a
 * product instance and marked attached. Also declares a provider that creates a properties setter
 * over such storage.
 */
using Eldeza.ModelsRepository.Implementation.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

internal interface ITransientFamilyFacadePropertiesSetterProvider
{
    ITransientFamilyFacadePropertiesSetter ProvideSetterForFamily( ITransientFamilyPendingChangesStorage storage );
}

internal interface ITransientFamilyPendingChangesStorage
{
    void ApplyChanges( IProductInstance productInstance );
    void SetPendingChange( DataValueFieldId fieldId, TransientFamilyPendingChange change );

    void MarkAttached();
}
