namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Атрибут, идентифицирующий разновидности семейств.
/// </summary>
/// <param name="accessibility">Область видимости семейства.</param>
[AttributeUsage(AttributeTargets.Interface)]
public sealed class FamilyWithLimitedAccessAttribute(FamilyAccessibility accessibility) : Attribute
{
    /// <summary>
    /// Область видимости семейства.
    /// </summary>
    public FamilyAccessibility Accessibility { get; } = accessibility;
}
