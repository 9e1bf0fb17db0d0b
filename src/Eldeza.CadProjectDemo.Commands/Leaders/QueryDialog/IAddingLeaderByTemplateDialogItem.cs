/*
 * A dialog entry with a display name and an in-use flag.
 */
namespace Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog;

public interface IAddingLeaderByTemplateDialogItem
{
    string Name { get; }
    bool InUse { get; }
}
