/*
 * Holds one palette set's identity, control attacher and preferred orientation, and owns the
 * resources of the palettes attached to it, keyed by palette id in a concurrent dictionary.
 * Attaching registers resources, removing disposes them, and disposing the set disposes whatever
 * remains; attach and remove both throw once the set is disposed.
 */
using Eldeza.CadPlatform.Palettes;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.Scaffolding;
using System;
using System.Collections.Concurrent;

namespace Eldeza.CadPalettes.Implementation;

internal sealed class PaletteSetInternal : Disposable
{
    private readonly ConcurrentDictionary<PaletteId, AttachedPaletteResources> _sources = new();
    internal PaletteSetInternal(PaletteSetId paletteSetId, IControlAttacher attacher, PaletteSetDockingMode orientation)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetId);

        Guard.ThrowIf.Argument.IsNull(attacher);

        Id = paletteSetId;
        Attacher = attacher;
        PreferredOrientation = orientation.ToPreferredOrientation();

    }
    internal PaletteSetId Id { get; }
    internal IControlAttacher Attacher { get; }
    internal PaletteSetPreferredOrientation PreferredOrientation { get; }
    internal bool IsShowed { get; set; } 
    internal void AttachPaletteViewResources(PaletteId id, AttachedPaletteResources attachedResources)
    {
        Guard.ThrowIf.Argument.IsNull(id);

        Guard.ThrowIf.Argument.IsNull(attachedResources);

        ThrowIfDisposed();

        // A duplicate id is ignored: the first resources stay, and the new ones are neither stored
        // nor disposed here.
        _ = _sources.TryAdd(id, attachedResources);
    }
    internal void RemovePaletteControlHandle(PaletteId paletteId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteId);

        ThrowIfDisposed();

        if (_sources.TryRemove(paletteId, out var item))
        {
            item.Dispose();
        }
        else
        {
            // Removing an unknown or already removed id throws instead of passing silently.
            throw new ArgumentException("Incorrect palette or this palette was already removed");
        }
    }
    protected override void FreeManagedResources()
    {
        foreach (var item in _sources.Values)
        {
            item.Dispose();
        }
    }
}
