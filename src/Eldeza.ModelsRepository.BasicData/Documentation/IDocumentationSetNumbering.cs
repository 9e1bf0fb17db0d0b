/*
 * Declares a read-only view of the main documentation set's numbering, registered as a hidden
 * predefined family whose instances are compared with a dedicated equality comparer. It exposes
 * four string maps keyed by InstanceId and two integer totals, all get-only.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Нумерация основного комплекта
    /// </summary>
    [FacadeComparer(typeof(DocumentationSetNumberingEqualityComparer))]
    [PredefinedFamily("{04EF2F3A-ED10-4366-854B-9A45B01E6115}", "MainSetNumbering")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    public interface IDocumentationSetNumbering : ISingleFamilyFacade
    {
        /// <summary>
        /// Numbers are stored as strings, not integers. Like the other three maps it is Hidden,
        /// while the two integer totals are ReadOnly.
        /// </summary>
        [FamilyProperty("MainSetSheetOrDocumentAutoNumbers", "MainSetSheetOrDocumentAutoNumbers", "MainSetNumbering", PropertyEditMode.Hidden)]
        IReadOnlyDictionary<InstanceId, string> MainSetSheetOrDocumentAutoNumbers { get; }

        /// <summary>
        /// This total is an int, whereas the per-instance maps hold their values as strings.
        /// </summary>
        [FamilyProperty("MainSetSheetOrDocumentCount", "MainSetSheetOrDocumentCount", "MainSetNumbering", PropertyEditMode.ReadOnly)]
        int MainSetSheetOrDocumentCount { get; }

        [FamilyProperty("StampSheetNumbers", "StampSheetNumbers", "MainSetNumbering", PropertyEditMode.Hidden)]
        IReadOnlyDictionary<InstanceId, string> StampSheetNumbers { get; }

        [FamilyProperty("WholeSetPageNumbers", "WholeSetPageNumbers", "MainSetNumbering", PropertyEditMode.Hidden)]
        IReadOnlyDictionary<InstanceId, string> WholeSetPageNumbers { get; }

        /// <summary>
        /// Sheet counts are kept per InstanceId as strings, unlike WholeSetPageCount, which is a
        /// single integer.
        /// </summary>
        [FamilyProperty("StampSheetCounts", "StampSheetCounts", "MainSetNumbering", PropertyEditMode.Hidden)]
        IReadOnlyDictionary<InstanceId, string> StampSheetCounts { get; }

        [FamilyProperty("WholeSetPageCount", "WholeSetPageCount", "MainSetNumbering", PropertyEditMode.ReadOnly)]
        int WholeSetPageCount { get; }
    }
}
