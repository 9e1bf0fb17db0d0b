/*
 * Two helpers: one tells whether a product instance has a level whose serialized value is not
 * blank, with a missing level counting as none; the other turns an exchange property description
 * into a repository family field id.
 */
using Eldeza.Api.Model;
using Eldeza.Api.Model.Graphic;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal static class ExchangeModelExtensions
{
    public static bool HasLevel(this IReadOnlyExchangeProductInstance @this)
    {
        return !string.IsNullOrWhiteSpace(@this.Level?.SerializedValue);
    }

    public static FamilyFieldId ToFamilyFieldId(this IExchangePropertyDescription description)
    {
        Guard.ThrowIf.Argument.IsNull(description, nameof(description));

        return new FamilyFieldId(new FamilyFacadeId(description.FamilyId.ToGuid()), new DataValueFieldId(description.Id));
    }
}
