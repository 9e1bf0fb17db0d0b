/*
 * Four statuses for documentation register fill input; an unset value defaults to Available.
 */
namespace Eldeza.CadTableView;
internal enum DocumentationRegisterFillInputStatus
{
    Available,
    NotReady,
    NotInSet,
    TemplateNotFound
}
