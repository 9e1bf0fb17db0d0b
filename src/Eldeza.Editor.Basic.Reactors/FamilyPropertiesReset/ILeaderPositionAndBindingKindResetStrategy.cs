using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

/// <summary>
/// Resets only a leader's position and binding kind.
/// </summary>
public interface ILeaderPositionAndBindingKindResetStrategy : IFamilyPropertiesResetStrategy<ILeaderBase>
{
}
