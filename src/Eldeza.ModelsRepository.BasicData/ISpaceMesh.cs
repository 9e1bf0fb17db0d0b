/*
 * Declares a mesh facade that is marked obsolete in favour of IStaticGraphic and is hidden by
 * limited access. It carries raw faces and vertices, a color, and cutting settings. All of these
 * are locked by default, unlike the per-instance cutting values in IStaticGraphicBase.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.CommonValueObjects;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// It shares the family name Graphics with IStaticGraphic and IStaticGraphicCompressible, but it
/// has its own identifier.
/// </summary>
[PredefinedFamily("{768848EA-D505-40DF-80A4-CB758DD48A1A}", nameof(Graphics))]
[Obsolete("Use IStaticGraphic instead")]
[FacadeComparer(typeof(SpaceMeshEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
public interface ISpaceMesh : ISpaceDrawable, IMultipleFamilyFacade
{
    /// <summary>
    /// Faces are visible for editing, while vertices are read-only. Both are flat lists.
    /// </summary>
    [FamilyProperty(nameof(Graphics.Faces), nameof(Graphics.Faces), nameof(Graphics), PropertyEditMode.Visible, lockState: LockState.LockDefault)]
    IReadOnlyList<int> Faces { get; }
    [FamilyProperty(nameof(Graphics.Vertices), nameof(Graphics.Vertices), nameof(Graphics), PropertyEditMode.ReadOnly, lockState: LockState.LockDefault)]
    IReadOnlyList<Position3D> Vertices { get; }
    [FamilyProperty(nameof(Graphics.Color), nameof(Graphics.Color), nameof(Graphics), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Color Color { get; }
    /// <summary>
    /// The display keys for cut direction and cut start are the literals CuttingDirection and
    /// CutFrom, not the member names.
    /// </summary>
    [FamilyProperty(nameof(Cutting.CutDirection), "CuttingDirection", nameof(Cutting), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Vector3 CutDirection { get; }
    [FamilyProperty(nameof(Cutting.CutStart), "CutFrom", nameof(Cutting), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Meter CutStart { get; }
    [FamilyProperty(nameof(Cutting.CutLength), nameof(Cutting.CutLength), nameof(Cutting), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    Distance CutLength { get; }
}
