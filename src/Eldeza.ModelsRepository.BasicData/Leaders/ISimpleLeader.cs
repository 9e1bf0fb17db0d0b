/*
 * Defines the simple leader family, registered under the name Leader. To ILeaderBase it adds a
 * fraction-style label: numerator and denominator texts, optional text before and after them, and
 * a flag for the dividing line. All four texts are nullable strings, and every property shares the
 * EditableAsConstant-with-ReadOnly edit mode and the LockDefault lock state.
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
    using System.Text.Json.Nodes;


    /// <summary>
    /// Equality goes through SimpleLeaderEqualityComparer. The first FamilyProperty arguments are
    /// fixed literals, such as LeaderFrontText for PrefixText and LeaderBackText for SuffixText, so
    /// renaming a property in C# leaves them unchanged.
    /// </summary>
    [PredefinedFamily("{D0AA6EE9-775F-4ED7-B56D-EB249AE500BB}", "Leader")]
    [FacadeComparer(typeof(FacadeComparers.SimpleLeaderEqualityComparer))]
    public interface ISimpleLeader : ILeaderBase
    {
        /// <summary>
        /// 2.1.1 Текст числителя
        /// </summary>
        [FamilyProperty("LeaderNumeratorText", nameof(NumeratorText), "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        String? NumeratorText { get; }

        /// <summary>
        /// 2.1.2 Текст знаменателя
        /// </summary>
        [FamilyProperty("LeaderDenominatorText", nameof(DenominatorText), "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        String? DenominatorText { get; }

        /// <summary>
        /// 2.2 Перед текстом
        /// </summary>
        [FamilyProperty("LeaderFrontText", nameof(PrefixText), "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        String? PrefixText { get; }

        /// <summary>
        /// 2.3 После текста
        /// </summary>
        [FamilyProperty("LeaderBackText", nameof(SuffixText), "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        String? SuffixText { get; }

        /// <summary>
        /// 2.4 Имеется черта
        /// </summary>
        [FamilyProperty("LeaderHasDividingLine", nameof(HasDividingLine), "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        Boolean HasDividingLine { get; }
    }
}
