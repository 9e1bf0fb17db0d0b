/*
 * Owns the HwndSource that hosts a palette's element and reports its DPI scale factors; disposing
 * the handle disposes the source.
 */
using System.Windows.Interop;
using Guard;
using Prisarix.Scaffolding;

namespace Eldeza.CadPalettes.Implementation;

internal sealed class ControlHandle : Disposable, IControlHandle
{
    private readonly HwndSource _source;

    internal ControlHandle(HwndSource source)
    {
        ThrowIf.Argument.IsNull(source);
        _source = source;
    }

    public double ScaleX
    {
        get
        {
            ThrowIfDisposed();
            var compositionTarget = _source.CompositionTarget;
            // M11 is the horizontal pixels-per-unit factor, for example 1.5 at 144 DPI; with no
            // composition target the scale falls back to 1.
            return compositionTarget?.TransformToDevice.M11 ?? 1;
        }
    }

    public double ScaleY
    {
        get
        {
            ThrowIfDisposed();
            var compositionTarget = _source.CompositionTarget;
            return compositionTarget?.TransformToDevice.M22 ?? 1;
        }
    }

    protected override void FreeManagedResources()
    {
        _source.Dispose();
    }
}
