/*
 * Defines the multiline leader family: the shared leader settings from ILeaderBase plus a
 * multiline text, a flag for ledges at both ends, and the point where the text is attached. Each
 * property combines EditableAsConstant with ReadOnly, uses LockDefault and passes the Leader
 * argument.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using System;
using System.Text.Json.Serialization;

namespace Eldeza.ModelsRepository.BasicData.Leaders
{
    using BasicData.Leaders.Enums;
    using Eldeza.CommonValueObjects;
    using ModelsRepository.PredefinedFamilies;
    using ModelsRepository.PredefinedFamilies.Enums;


    /// <summary>
    /// The first FamilyProperty arguments are string literals prefixed with MultilineLeader, while
    /// the second arguments use nameof. Renaming a property therefore changes only the second
    /// argument.
    /// </summary>
    [PredefinedFamily("{AB8E9F33-BF7D-4DE0-AE4A-95300B28A81D}", "MultilineLeader")]
    [FacadeComparer(typeof(FacadeComparers.MultilineLeaderEqualityComparer))]
    public interface IMultilineLeader : ILeaderBase
    {
        /// <summary>
        /// 2.1 Текст условного обозначения или надписи
        /// </summary>
        [FamilyProperty("MultilineLeaderText", nameof(Text), "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        MultilineString Text { get; }

        /// <summary>
        /// 2.2 Имеет полки в начале и конце
        /// </summary>
        [FamilyProperty("MultilineLeaderHasLedges", nameof(HasLedges), "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        Boolean HasLedges { get; }

        /// <summary>
        /// 2.3 Точка привязки
        /// </summary>
        [FamilyProperty("MultilineLeaderAttachmentPoint", nameof(AttachmentPoint), "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        LeaderAttachmentPoint AttachmentPoint { get; }
    }
}
