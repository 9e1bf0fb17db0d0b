/*
 * Request, under the IResetFamiliesByTemplateCommand shape, to reset the position of the families
 * listed in FamiliesToReset; the ids are stored without a guard.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed class ResetPositionForFamiliesByTemplateCommand : IResetFamiliesByTemplateCommand
{
    public ResetPositionForFamiliesByTemplateCommand(FamilyByTemplateIds familiesToReset)
    {
        FamiliesToReset = familiesToReset;
    }

    public string Name
    {
        get { return Strings.ResetPositionToTemplated; }
    }
    
    public FamilyByTemplateIds FamiliesToReset { get; }
}
