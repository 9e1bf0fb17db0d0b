/*
 * Drives one palette set through the CAD palette manager: showing, hiding, restoring, and adding
 * or removing palettes that host WPF views. A placeholder palette named EmptyPaletteName keeps the
 * set from being empty. It is created when the set has no palettes at construction or after a
 * deletion, and it is removed before any real palette is added. Each palette's window and focus
 * resources are handed to the shared PaletteSetInternal under the palette id.
 */
using System.Windows;
using Eldeza.CadPlatform.Palettes;
using Guard;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.Extensions;

namespace Eldeza.CadPalettes.Implementation;

internal sealed class PaletteSetDelegate : IPaletteSetDelegate
{
    /// <summary>
    /// Placeholder palettes are found by this name using ordinal comparison, so any palette with
    /// exactly this name is treated as the placeholder.
    /// </summary>
    private const string EmptyPaletteName = "__EMPTY_PALETTE_NAME__";
    private readonly PaletteSetInternal _internalPaletteSet;

    public PaletteSetDelegate(CadPaletteManager paletteManager, PaletteSetInternal internalPaletteSet)
    {
        ThrowIf.Argument.IsNull(internalPaletteSet);
        _internalPaletteSet = internalPaletteSet;
        CreateEmptyPaletteIfEmpty(paletteManager);
    }

    public PaletteSetId Id => _internalPaletteSet.Id;

    public bool IsShowed => _internalPaletteSet.IsShowed;

    /// <summary>
    /// Restores the docked position before showing the set, then raises it above other windows.
    /// </summary>
    public void RestoreAndShow(CadPaletteManager paletteManager)
    {
        Restore(paletteManager);
        Show(paletteManager);
        BringToTop(paletteManager);
    }

    public void Restore(CadPaletteManager paletteManager)
    {
        var orientation = _internalPaletteSet.PreferredOrientation;
        var rect = CadPaletteRect.CreateDefault();
        paletteManager.RestoreControlBar(Id, orientation, rect);
    }

    public void SetActivePalette(CadPaletteManager paletteManager, PaletteId paletteId)
    {
        ThrowIf.Argument.IsNull(paletteId);
        paletteManager.SetActivePalette(Id, paletteId);
    }

    public void Show(CadPaletteManager paletteManager)
    {
        paletteManager.Show(Id);
        // IsShowed is tracked locally and changes only through Show and Hide; it is not read back
        // from the manager.
        _internalPaletteSet.IsShowed = true;
    }

    public void Hide(CadPaletteManager paletteManager)
    {
        paletteManager.Hide(Id);
        _internalPaletteSet.IsShowed = false;
    }

    public void BringToTop(CadPaletteManager paletteManager)
    {
        paletteManager.BringToTop(Id);
    }

    public IPalette CreatePalette(CadPaletteManager paletteManager, string name, IPaletteView paletteView)
    {
        ThrowIf.Argument.IsNull(name);
        ThrowIf.Argument.IsNull(paletteView);
        // Because of the cast, only views implementing IPaletteViewInternal, such as those from
        // the view factory, are accepted; any other view throws InvalidCastException.
        var hostElement = ((IPaletteViewInternal)paletteView).UIElement;
        return CreatePalette(paletteManager, name, hostElement);
    }

    private IPalette CreatePalette(CadPaletteManager paletteManager, string name, FrameworkElement hostElement)
    {
        // The placeholder is removed first so that it does not remain beside the new palette.
        RemoveEmptyPaletteIfExist(paletteManager);
        FrameworkElementFocusAdviser focusAdviser = new(hostElement);
        var paletteId = paletteManager.CreatePalette(Id, name, focusAdviser);
        paletteManager.SetKeepFocus(paletteId, false);
        var parentWindow = paletteManager.GetWindowHandle(paletteId);
        // The element is parented into the new palette's native window, and its resources are
        // registered under the palette id.
        var controlAttachment = _internalPaletteSet.Attacher.Attach(parentWindow, hostElement);
        AttachedPaletteResources resources = new(controlAttachment, focusAdviser);
        _internalPaletteSet.AttachPaletteViewResources(paletteId, resources);
        var size = paletteManager.GetSize(paletteId);
        ArrangeUserControlReactor reactor = new(hostElement, controlAttachment.ScaleX, controlAttachment.ScaleY);
        // The current size is applied once right away; the reactor added afterwards handles later
        // size changes.
        reactor.OnSizeChanged(size);
        paletteManager.AddReactor(paletteId, reactor);

        return new Palette(paletteId);
    }

    private void RemoveEmptyPaletteIfExist(CadPaletteManager paletteManager)
    {
        foreach (var paletteId in paletteManager.GetPalettes(Id))
        {
            if (paletteManager.GetName(paletteId).Equals(EmptyPaletteName, StringComparison.Ordinal))
            {
                _internalPaletteSet.RemovePaletteControlHandle(paletteId);
                paletteManager.DeletePalette(Id, paletteId);

            }
        }
    }

    public IPalette GetPalette(CadPaletteManager paletteManager, PaletteId id)
    {
        ThrowIf.Argument.IsNull(id);
        // Only membership is checked, and a fresh Palette wrapper is returned on every call.
        if (!paletteManager.GetPalettes(Id).Contains(id))
        {
            throw new ArgumentException("Palette set don't contain this palette");

        }
        return new Palette(id);
    }

    public void DeletePalette(CadPaletteManager paletteManager, PaletteId paletteId)
    {
        ThrowIf.Argument.IsNull(paletteId);
        _internalPaletteSet.RemovePaletteControlHandle(paletteId);
        paletteManager.DeletePalette(Id, paletteId);
        // Deleting the last palette brings the placeholder back.
        CreateEmptyPaletteIfEmpty(paletteManager);
    }


    private void CreateEmptyPaletteIfEmpty(CadPaletteManager paletteManager)
    {
        if (!paletteManager.GetPalettes(Id).IsEmpty())
        {
            return;
        }
        EmptyPaletteSetView view = new();
        CreatePalette(paletteManager, EmptyPaletteName, view);
    }
}
