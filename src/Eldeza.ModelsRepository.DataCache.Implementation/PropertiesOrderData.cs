/*
 * An immutable snapshot mapping each family facade id to an integer per data value field. The
 * outer constant dictionary must be initialized; the inner dictionaries are not checked.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

internal sealed class PropertiesOrderData : IPropertiesOrderData
{
    public PropertiesOrderData(
        ConstantDictionary<FamilyFacadeId, IReadOnlyDictionary<DataValueFieldId, int>>
            familiesPropertiesOrder
    )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(familiesPropertiesOrder
                                                         .IsValid);
        FamiliesPropertiesOrder = familiesPropertiesOrder;
    }

    public ConstantDictionary<FamilyFacadeId, IReadOnlyDictionary<DataValueFieldId, int>>
        FamiliesPropertiesOrder { get; }
}
