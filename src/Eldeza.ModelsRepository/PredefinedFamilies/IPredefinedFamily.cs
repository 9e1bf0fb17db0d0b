/*
 * Writable predefined family that is also a read-write repository object. It hands out facade
 * setters in three modes: regular, transient, or limited to a given set of fields. It also
 * converts to a typed predefined wrapper or a read-only view.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IPredefinedFamily
    : IFamily<IPredefinedFamilyDescription>
        , IReadWriteRepositoryObject
{
    IPredefinedFamilyDescription PredefinedFamilyDescription { get; }

    /// <summary>
    /// Works on a single data value field, the counterpart of transient writes made through
    /// AsTransientEditable.
    /// </summary>
    void ClearTransientValue(DataValueFieldId fieldId);

    IFamilyFacadePropertiesSetter<TFacade> AsEditable<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade;

    IFamilyFacadePropertiesSetter<TFacade> AsTransientEditable<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade;

    IFamilyFacadePropertiesSetter<TFacade> AsPartialEditable<TFacade>(ISet<DataFieldId> editableFields)
        where TFacade : class, IPredefinedFamilyFacade;

    PredefinedFamily<TFacade> AsPredefined<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade;

    IReadOnlyPredefinedFamily AsReadOnly();
}
