/*
 * Declares the single-family facade that holds view document settings: projection display, level
 * circle radius, level label height, leader arrow and extension lengths, and the element
 * highlighting mode. Its properties come from three property classes, ViewParameters,
 * LeaderParameters and Highlighting, but all belong to one family. Every property uses
 * LockDefault, and only the projection flag is visible.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Represents the 3D view parameters within a workspace.
/// </summary>
[FacadeComparer(typeof(SpaceDwgViewParametersEqualityComparer))]
[PredefinedFamily("{6DD4B813-0EE2-4EA0-BBAC-DFB46A9BE55D}",       "SpaceDwgViewParameters")]
public interface ISpaceDwgViewParameters : IViewDocumentFamily, ISingleFamilyFacade
{
    [FamilyProperty(nameof(ViewParameters.ShowProjection), nameof(ViewParameters.ShowProjection), nameof(ViewParameters), PropertyEditMode.Visible, lockState: LockState.LockDefault)]
    bool ShowProjection { get; }

    /// <summary>
    /// The facade member name differs from both attribute names. The first argument uses the storey
    /// wording and the second uses the level wording.
    /// </summary>
    [FamilyProperty(nameof(ViewParameters.CircleStoreyRadius), nameof(ViewParameters.LevelCircleRadius), nameof(ViewParameters), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Length CircleLevelRadius { get; }

    [FamilyProperty(nameof(ViewParameters.LabelStoreyHeight), nameof(ViewParameters.LevelLabelHeight), nameof(ViewParameters), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Length LabelLevelHeight { get; }

    /// <summary>
    /// The nameof of a qualified name returns only its last identifier, so these arguments resolve
    /// to LeaderParameters and its member names.
    /// </summary>
    [FamilyProperty(nameof(Properties.LeaderParameters.LeaderArrowLength), nameof(Properties.LeaderParameters.LeaderArrowLength), nameof(Properties.LeaderParameters), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Length LeaderArrowLength { get; }

    [FamilyProperty(nameof(Properties.LeaderParameters.LeaderExtensionLineElementLength), nameof(Properties.LeaderParameters.LeaderExtensionLineElementLength), nameof(Properties.LeaderParameters), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Length LeaderExtensionLineElementLength { get; }

    [FamilyProperty(nameof(Highlighting.ElementHighlightingMode), nameof(Highlighting.ElementHighlightingMode), nameof(Highlighting), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    ElementHighlightingMode ElementHighlightingMode { get; }
}
