/*
 * Exposes two constant lists of family facade descriptions, one predefined and one custom, with
 * the custom list typed only as information providers.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IConcurrentFamilyFacadeDescriptionProvider
{
    ConstantList<IPredefinedFamilyDescription> PredefinedFamilyDescriptions { get; }
    ConstantList<IFamilyFacadeInformationProvider> CustomFamilyFacadeDescriptions { get; }
}
