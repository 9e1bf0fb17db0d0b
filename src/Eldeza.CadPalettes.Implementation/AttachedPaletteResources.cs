/*
 * Bundles the two per-palette resources created when a view is attached, the handle hosting the
 * element and its focus adviser, so that one disposal releases both.
 */
using Guard;
using Prisarix.Scaffolding;

namespace Eldeza.CadPalettes.Implementation;

internal sealed class AttachedPaletteResources : Disposable
{
    private readonly IControlHandle _controlHandle;
    private readonly IFrameworkElementFocusAdviser _focusAdviser;

    public AttachedPaletteResources(IControlHandle controlHandle, IFrameworkElementFocusAdviser focusAdviser)
    {
        ThrowIf.Argument.IsNull(focusAdviser);
        ThrowIf.Argument.IsNull(controlHandle);
        _controlHandle = controlHandle;
        _focusAdviser = focusAdviser;
    }

    protected override void FreeManagedResources()
    {
        _controlHandle.Dispose();
        _focusAdviser.Dispose();
    }
}
