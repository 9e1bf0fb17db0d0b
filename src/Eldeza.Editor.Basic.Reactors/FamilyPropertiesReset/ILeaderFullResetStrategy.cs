using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

/// <summary>
/// Resets every stored value of a leader, its position and binding included.
/// </summary>
public interface ILeaderFullResetStrategy : IFamilyPropertiesResetStrategy<ILeaderBase>
{
}
