/*
 * Gets one product instance from the user for a leader template and its possible owners. A false
 * result means no instance was obtained.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Leaders;

internal interface IProductInstanceFromUserProvider
{
    bool TryGetProductInstanceFromUser(
        LeaderWithPossibleOwners leaderWithPossibleOwners,
        out ProductInstanceId productInstanceId);
}
