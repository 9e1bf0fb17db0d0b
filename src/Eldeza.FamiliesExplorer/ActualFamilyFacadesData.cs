/*
 * Holds family facade data in a dictionary keyed by facade id and answers two lookups: one facade
 * by id, or one property inside that facade. The property lookup reuses the facade lookup and then
 * scans that facade's properties. Values exposes all stored facades without their keys.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.FamiliesExplorer.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Guard;

namespace Eldeza.FamiliesExplorer
{
    public sealed record ActualFamilyFacadesData(ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> Data)
                    : IActualFamilyFacadesData
    {
        public ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> Data { get; init; } = Data;

        public IEnumerable<IFamilyFacadeData> Values => Data.Values;

        public bool TryGetFacadeData(FamilyFacadeId facadeId, [MaybeNullWhen(returnValue: false)] out IFamilyFacadeData facadeData)
        {
            ThrowIf.Argument.IsNull(facadeId);

            return Data.TryGetValue(facadeId, out facadeData);
        }

        public bool TryGetPropertyData(FamilyFacadeId facadeId, DataValueFieldId fieldId,
            [MaybeNullWhen(returnValue: false)] out IPropertyData propertyData)
        {
            ThrowIf.Argument.IsNull(fieldId);
            ThrowIf.Argument.IsNull(facadeId);

            // If the facade is missing, or none of its Properties has an Id equal to fieldId,
            // propertyData stays null and the method returns false. When several properties share
            // the id, the first one in order wins.
            propertyData = TryGetFacadeData(facadeId, out var onlyFacadeData)
                               ? onlyFacadeData.Properties.FirstOrDefault(predicate: data => data.Id.Equals(fieldId))
                               : default ;

            return propertyData is not null;
        }
    }
}
