/*
 * Three accessibility states a family can have, from appendable to hidden.
 */
namespace Eldeza.ModelsRepository.PredefinedFamilies;

public enum FamilyAccessibility
{
    Appendable,
    NotAppendable,
    Hidden,
}
