/*
 * Tells whether a product view already holds a template leader reference that links a given
 * template leader to a given product instance.
 */
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

internal static class LeaderByTemplateContainingValidator
{
    public static bool ContainsLeaderByTemplate(
        IReadOnlyProductView view,
        IReadOnlyProductInstance productInstance,
        FamilyId leaderId)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance);
        Guard.ThrowIf.Argument.IsNull(view);

        // A reference counts only when both its template leader id and its instance id match; a
        // view without references gives false.
        foreach (var leaderReference in view.GetPredefinedFacades<ITemplateLeaderReference>())
        {
            if (leaderReference.TemplateLeaderId.Equals(leaderId))
            {
                if (leaderReference.ProductInstanceId.Equals(productInstance.Id))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
