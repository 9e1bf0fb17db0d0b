/*
 * Declares a hidden single-family facade that wraps one read-only set of surface incut points.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

[FacadeComparer(typeof(TraceSurfaceIncutPointsComparer))]
[PredefinedFamily("3B1836D5-18DD-4235-AB29-713D9B57EA9F", nameof(TraceSurfaceIncutPoints))]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
public interface ITraceSurfaceIncutPoints : ISingleFamilyFacade
{
    /// <summary>
    /// The first three arguments are all nameof of the same class, so each one resolves to
    /// TraceSurfaceIncutPoints.
    /// </summary>
    [FamilyProperty(nameof(TraceSurfaceIncutPoints), nameof(TraceSurfaceIncutPoints), nameof(TraceSurfaceIncutPoints), PropertyEditMode.ReadOnly, lockState: LockState.LockDefault)]
    SurfaceIncutPoints Points { get; }
}
