using Eldeza.ModelsRepository.BasicData.Leaders.Enums;

namespace Eldeza.ModelsRepository.BasicData.Leaders;

/// <summary>
/// Репрезентует методы расширений для типа '<see cref="ILeaderBase"/>' 
/// </summary>
public static class LeaderBaseExtensions
{
    /// <summary>
    /// Получает вид привязки указателя
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static LeaderPositionBindingKind GetPositionBindingKind(this ILeaderBase leader)
    {
        Guard.ThrowIf.Argument.IsNull(leader);

        // An empty bound product id yields None whatever PositionBindingKind holds, so the stored
        // kind counts only while a product is bound.
        return leader.IdOfBoundProductInstance.IsValid
                   ? leader.PositionBindingKind
                   : LeaderPositionBindingKind.None;
    }
}
