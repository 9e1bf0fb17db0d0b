using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

/// <summary>
/// Resets every stored value of a leader but its position and binding.
/// </summary>
public interface ILeaderFullExceptPositionAndBindingResetStrategy : IFamilyPropertiesResetStrategy<ILeaderBase>
{
}
