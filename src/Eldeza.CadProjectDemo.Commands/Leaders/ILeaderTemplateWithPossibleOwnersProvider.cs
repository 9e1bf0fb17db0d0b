/*
 * Two asynchronous ways to get a leader template with its possible owners among candidate
 * instances on a view. One asks the user for the template; the other starts from an already
 * selected template id.
 */
using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands.Leaders;

internal interface ILeaderTemplateWithPossibleOwnersProvider
{
    CadTask<LeaderWithPossibleOwners> TryGetLeaderTemplateWithPossibleOwnersFromUser(
        ConstantList<ProductInstanceId> possibleInstancesToAttachLeaderTo,
        ViewId currentViewId);

    CadTask<LeaderWithPossibleOwners> TryGetPossibleOwnersForSelectedLeaderTemplate(
        ModelId selectedLeaderTemplateId,
        ConstantList<ProductInstanceId> possibleInstancesToAttachLeaderTo,
        ViewId currentViewId);
}
