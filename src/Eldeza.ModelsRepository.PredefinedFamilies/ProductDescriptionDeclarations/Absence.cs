namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Отсутствие наличия фасада.
/// </summary>
public sealed class Absence<TFamily> where TFamily : IFamilyFacadeBase
{
    /// <summary>
    /// Экземпляр.
    /// </summary>
    public static readonly Absence<TFamily> Instance = new();

    /// <summary>
    /// With a private constructor, Instance is the only object per TFamily, so reference comparison
    /// is enough.
    /// </summary>
    private Absence()
    { }
}
