namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Представляет инициализатор семейства, определяющего свойства выносок, обозначающих уклон.
/// </summary>
[PredefinedFamilyInitializer]
internal sealed class SlopeLeaderInitializer : LeaderInitializerBase<ISlopeLeader>
{
    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public override Type FacadeType => typeof(ISlopeLeader);

    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    protected override void Initialize(IFamilyFacadePropertiesSetter<ISlopeLeader> familyInitializer)
    {
    }
}
