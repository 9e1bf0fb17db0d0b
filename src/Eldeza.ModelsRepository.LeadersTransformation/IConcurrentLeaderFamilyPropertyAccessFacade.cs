/*
 * Declares the writes and clears made on a leader family's stored values; every method is generic
 * over a leader type that is a class implementing ILeaderBase.
 */
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.LeadersTransformation;

/// <summary>
/// Writes and clears the position and binding values of a leader family.
/// </summary>
internal interface IConcurrentLeaderFamilyPropertyAccessFacade
{
    void SetPositionProperties<TLeader>(PredefinedFamily<TLeader> leaderFamily, LeaderFamilyPositionProperties properties)
        where TLeader : class, ILeaderBase;

    /// <summary>
    /// Binding values go through their own call, separate from the position values set by
    /// SetPositionProperties.
    /// </summary>
    void SetBindingProperties<TLeader>(PredefinedFamily<TLeader> leaderFamily, LeaderFamilyBindingProperties bindingProperties)
        where TLeader : class, ILeaderBase;

    void ClearPositionAndBindingKindProperties<TLeader>(PredefinedFamily<TLeader> leaderFamily)
        where TLeader : class, ILeaderBase;

    /// <summary>
    /// Clears the family's other values and leaves its position and binding in place.
    /// </summary>
    void ClearPropertiesExceptPositionAndBinding<TLeader>(PredefinedFamily<TLeader> leaderFamily)
        where TLeader : class, ILeaderBase;
}
