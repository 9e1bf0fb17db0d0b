/*
 * Presence kinds; only full content and presence also have list forms.
 */
namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

public enum PresenceType
{
    FullContent,
    Presence,
    Absence,
    ListOfFullContent,
    ListOfPresence
}
