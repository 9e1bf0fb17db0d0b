namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Guard;

/// <summary>
/// Представляет инициализатор семейства, определяющего свойства простых выносок.
/// </summary>
[PredefinedFamilyInitializer]
internal sealed class SimpleLeaderInitializer : LeaderInitializerBase<ISimpleLeader>
{
    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public override Type FacadeType => typeof(ISimpleLeader);

    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    protected override void Initialize(IFamilyFacadePropertiesSetter<ISimpleLeader> familyInitializer)
    {
        // Repeats the base check so the method still rejects null when it is reached without going
        // through the base class.
        ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

        // Only simple leaders turn on the dividing line; the shared leader defaults have already
        // been set by the base class.
        familyInitializer.SetProperty(
            leader => leader.HasDividingLine,
            true);
    }
}
