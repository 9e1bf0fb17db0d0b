/*
 * Lets callers check whether a leader view representation belongs to a family that is not
 * template-based.
 */
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadViewDocuments.Leaders;

public static class LeaderViewRepresentationExtensions
{
    public static bool IsNotLeaderByTemplate(this ILeaderViewRepresentation leaderViewRepresentation)
    {
        Guard.ThrowIf.Argument.IsNull(leaderViewRepresentation, nameof(leaderViewRepresentation));
        return !FamilyByTemplateIdProvider.IsFamilyByTemplate(leaderViewRepresentation.Id.GetFamilyId());
    }
}
