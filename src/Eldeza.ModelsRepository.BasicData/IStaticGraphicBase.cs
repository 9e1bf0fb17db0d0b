/*
 * Declares the common part of the static graphic facades: a color plus the cutting direction,
 * start and length, shared by the uncompressed and compressed variants. It has no family or
 * comparer attributes of its own; those are on the derived interfaces.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData;

public interface IStaticGraphicBase : IGraphic, ISingleFamilyFacade
{
    /// <summary>
    /// The color stays locked by default, while the cutting values below belong to each instance.
    /// </summary>
    [FamilyProperty(nameof(Graphics.Color), nameof(Graphics.Color), nameof(Graphics), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Color Color { get; }

    /// <summary>
    /// Cutting properties are per-instance values here (unlocked at the empty context), editable in the older space mesh.
    /// </summary>
    [FamilyProperty(nameof(Cutting.CutDirection), "CuttingDirection", nameof(Cutting), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    Vector3 CutDirection { get; }

    /// <summary>
    /// CutStart is measured in Meter, while CutLength is a Distance. The display key for the start
    /// is the literal CutFrom.
    /// </summary>
    [FamilyProperty(nameof(Cutting.CutStart), "CutFrom", nameof(Cutting), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    Meter CutStart { get; }

    [FamilyProperty(nameof(Cutting.CutLength), nameof(Cutting.CutLength), nameof(Cutting), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    Distance CutLength { get; }
}
