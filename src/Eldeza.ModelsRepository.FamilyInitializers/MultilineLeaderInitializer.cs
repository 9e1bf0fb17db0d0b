namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Представляет инициализатор семейства, определяющего свойства выносок, обозначающих текст надписи на нескольких
/// строках.
/// </summary>
[PredefinedFamilyInitializer]
internal sealed class MultilineLeaderInitializer : LeaderInitializerBase<IMultilineLeader>
{
    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public override Type FacadeType => typeof(IMultilineLeader);

    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    protected override void Initialize(IFamilyFacadePropertiesSetter<IMultilineLeader> familyInitializer)
    {
    }
}
