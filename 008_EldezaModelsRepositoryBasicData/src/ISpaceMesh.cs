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
/// Obsolete and kept for existing data; it repeats the static graphic properties with cutting
/// locked enabled.
/// </summary>
[PredefinedFamily("{768848EA-D505-40DF-80A4-CB758DD48A1A}", nameof(Graphics))]
[Obsolete("Use IStaticGraphic instead")]
[FacadeComparer(typeof(SpaceMeshEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.WaterproofingArchitecture)]
public interface ISpaceMesh : ISpaceDrawable, IMultipleFamilyFacade
{
    /// <summary>
    /// Face entries are integers into the Vertices list, so the two must stay consistent.
    /// </summary>
    [FamilyProperty(nameof(Graphics.Faces), nameof(Graphics.Faces), nameof(Graphics), PropertyEditMode.ShowInPropertyPalette, LockState.Enabled)]
    IReadOnlyList<int> Faces { get; }
    [FamilyProperty(nameof(Graphics.Vertices), nameof(Graphics.Vertices), nameof(Graphics), PropertyEditMode.Read, LockState.Enabled)]
    IReadOnlyList<Position3D> Vertices { get; }
    [FamilyProperty(nameof(Graphics.Color), nameof(Graphics.Color), nameof(Graphics), PropertyEditMode.HideInPropertyPalette, LockState.Enabled)]
    Color Color { get; }
    /// <summary>
    /// Locked enabled, unlike the disabled cutting properties on the static graphic base.
    /// </summary>
    [FamilyProperty(nameof(Cutting.CutDirection), "CuttingDirection", nameof(Cutting), PropertyEditMode.HideInPropertyPalette, LockState.Enabled)]
    Vector3 CutDirection { get; }
    [FamilyProperty(nameof(Cutting.CutStart), "CutFrom", nameof(Cutting), PropertyEditMode.HideInPropertyPalette, LockState.Enabled)]
    Meter CutStart { get; }
    [FamilyProperty(nameof(Cutting.CutLength), nameof(Cutting.CutLength), nameof(Cutting), PropertyEditMode.HideInPropertyPalette, LockState.Enabled)]
    Distance CutLength { get; }
}
