/*
 * Declares the static graphic variant that holds its mesh as one compressed value instead of
 * separate face and vertex lists.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

[PredefinedFamily("{7D595986-F3CA-4B13-B65E-1122C709AE0F}", nameof(Graphics))]
[FacadeComparer(typeof(StaticGraphicCompressibleEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
public interface IStaticGraphicCompressible : IStaticGraphicBase
{
    /// <summary>
    /// This is stored under the Mesh property of Graphics even though the facade member is named
    /// CompressedMesh. It is read-only.
    /// </summary>
    [FamilyProperty(nameof(Graphics.Mesh), nameof(Graphics.Mesh), nameof(Graphics), PropertyEditMode.ReadOnly, lockState: LockState.LockDefault)]
    CompressedMesh CompressedMesh { get; }
}
