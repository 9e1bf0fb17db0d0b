/*
 * Declares a lookup of family descriptions by facade id. On false, the out description may be
 * null, as the MaybeNullWhen(false) annotation states.
 */
using System.Diagnostics.CodeAnalysis;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Import.CommandHandlers
{
    internal interface IFamilyDescriptionProvider
    {
        bool TryGetFamilyDescription(FamilyFacadeId facadeId, [MaybeNullWhen(false)] out IFamilyDescription familyDescription);
    }
}
