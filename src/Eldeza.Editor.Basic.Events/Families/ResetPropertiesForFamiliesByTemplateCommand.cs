/*
 * Request, under the IResetFamiliesByTemplateCommand shape, to reset the option properties of the
 * families listed in FamiliesToReset; the ids are stored without a guard.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed class ResetPropertiesForFamiliesByTemplateCommand : IResetFamiliesByTemplateCommand
{
    public ResetPropertiesForFamiliesByTemplateCommand(FamilyByTemplateIds familiesToReset)
    {
        FamiliesToReset = familiesToReset;
    }

    public string Name
    {
        get { return Strings.ResetOptionPropertiesToTemplated; }
    }
    
    public FamilyByTemplateIds FamiliesToReset { get; }
}
