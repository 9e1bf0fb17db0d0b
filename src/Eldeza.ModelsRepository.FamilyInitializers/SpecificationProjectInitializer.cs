namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Guard;

/// <summary>
/// Представляет инициализатор семейства объектов-проектов.
/// </summary>
[PredefinedFamilyInitializer]
public sealed class SpecificationProjectInitializer : IPredefinedFamilyInitializer<ISpecificationProject>
{
    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    public void Initialize(IFamilyFacadePropertiesSetter<ISpecificationProject> familyInitializer)
    {
        // A null setter throws before the flag is set.
        ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

        // New specification projects start included in the specification; users must clear the
        // flag to leave one out.
        familyInitializer.SetProperty(
            x => x.IncludeInSpecification,
            true);
    }

    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public Type FacadeType => typeof(ISpecificationProject);
}
