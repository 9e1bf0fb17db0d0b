/*
 * Declares the uncompressed static graphic. It adds a mesh, given as a list of face indices and a
 * list of vertices, to the shared color and cutting properties of IStaticGraphicBase.
 */
using System.Collections.Generic;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// It uses the same family name Graphics as the compressed variant. Its own identifier and comparer
/// tell the two apart.
/// </summary>
[PredefinedFamily("{6D682275-D7CD-47D1-9B23-E56DEFA7B364}", nameof(Graphics))]
[FacadeComparer(typeof(StaticGraphicEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
public interface IStaticGraphic : IStaticGraphicBase
{
    [FamilyProperty(nameof(Graphics.Faces), nameof(Graphics.Faces), nameof(Graphics), PropertyEditMode.Visible, lockState: LockState.LockDefault)]
    IReadOnlyList<int> Faces { get; }
    /// <summary>
    /// The vertices are read-only, while the faces above are visible.
    /// </summary>
    [FamilyProperty(nameof(Graphics.Vertices), nameof(Graphics.Vertices), nameof(Graphics), PropertyEditMode.ReadOnly, lockState: LockState.LockDefault)]
    IReadOnlyList<Position3D> Vertices { get; }
}
