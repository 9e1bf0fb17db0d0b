/*
 * Result of requesting active viewport culling: success, no camera available, or a view that is
 * not a top view.
 */
namespace Eldeza.CadExportToDwg.Commands.SceneDump;

public enum ActiveViewportCullingStatus
{
    Success,
    CameraUnavailable,
    NotTopView
}
