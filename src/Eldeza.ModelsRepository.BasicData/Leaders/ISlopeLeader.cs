/*
 * Defines the slope leader family: the ILeaderBase settings plus one nullable text, compared
 * through SlopeLeaderEqualityComparer.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using System;

namespace Eldeza.ModelsRepository.BasicData.Leaders
{
    /// <summary>
    /// Registered as SlopeLeader; its text key is the literal SlopeLeaderText, distinct from the
    /// MultilineLeaderText key of the multiline leader.
    /// </summary>
    [PredefinedFamily("{4E32BEA4-2B50-4054-9944-37558A37D256}", "SlopeLeader")]
    [FacadeComparer(typeof(FacadeComparers.SlopeLeaderEqualityComparer))]
    public interface ISlopeLeader : ILeaderBase
    {
        /// <summary>
        /// 2.1 Текст
        /// </summary>
        [FamilyProperty("SlopeLeaderText", nameof(Text), "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        String? Text { get; }
    }
}
