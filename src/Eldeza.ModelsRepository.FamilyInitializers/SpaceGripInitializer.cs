namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DefaultFamilyParameters;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Guard;

/// <summary>
/// Представляет инициализатор семейства элементов выносок.
/// </summary>
[PredefinedFamilyInitializer]
public sealed class SpaceGripInitializer : IPredefinedFamilyInitializer<ISpaceGrip>
{
    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    public void Initialize(IFamilyFacadePropertiesSetter<ISpaceGrip> familyInitializer)
    {
        // Stops a null setter before the name is assigned.
        ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

        // A new grip is named from the Grip entry in the Strings resource, so its default name
        // changes together with that resource.
        familyInitializer.SetProperty(
            s => s.Name,
            BasicData.Resources.Strings.Grip);
    }

    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public Type FacadeType => typeof(ISpaceGrip);
}
