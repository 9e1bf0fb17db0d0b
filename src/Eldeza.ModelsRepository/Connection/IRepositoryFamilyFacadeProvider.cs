/*
 * Produces typed facades for predefined and custom families, and an editable facade with a
 * property setter for predefined families.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryFamilyFacadeProvider
{
    T GetFamilyFacade<T>(IReadOnlyPredefinedFamily family) 
        where T : class;
    T GetFamilyFacade<T>(IReadOnlyCustomFamily family) 
        where T : class;
    /// <summary>
    /// editableFields is optional and null when omitted; writeToTransientModel defaults to false.
    /// </summary>
    IFamilyFacadePropertiesSetter<TFacade> GetFamilyEditableFacade<TFacade>(IPredefinedFamily instance,
        ISet<DataFieldId>? editableFields = null, bool writeToTransientModel = false) 
        where TFacade : IPredefinedFamilyFacade;
}
