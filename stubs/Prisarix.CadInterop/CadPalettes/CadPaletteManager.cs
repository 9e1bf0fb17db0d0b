// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's palette manager.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// Creates and shows palette sets and their palettes (tabs), kept in memory: no native window
    /// is made, each palette's window handle is a number the manager hands out once.
    /// </summary>
    public sealed class CadPaletteManager
    {
        private readonly object _syncRoot = new();
        private readonly Dictionary<PaletteSetId, PaletteSetState> _paletteSets = new();
        private readonly Dictionary<PaletteId, PaletteState> _palettes = new();

        /// <summary>
        /// Palette sets from the bottom to the top of the host's z-order.
        /// </summary>
        private readonly List<PaletteSetId> _zOrder = new();

        private long _lastWindowHandle;

        /// <summary>
        /// Creates a hidden palette set; the persistent id names it across sessions, so the host
        /// holds one set per persistent id.
        /// </summary>
        public PaletteSetId CreatePaletteSet(Guid persistentId, string name, CadPaletteSetParameters parameters)
        {
            ArgumentNullException.ThrowIfNull(name);
            ArgumentNullException.ThrowIfNull(parameters);
            lock (_syncRoot)
            {
                if (_paletteSets.Values.Any(paletteSet => paletteSet.PersistentId == persistentId))
                    throw new InvalidOperationException($"A palette set with persistent id {persistentId} already exists.");

                var id = new PaletteSetId(Guid.NewGuid());
                _paletteSets.Add(id, new PaletteSetState(persistentId, name, parameters));
                _zOrder.Add(id);
                return id;
            }
        }

        public void SetDockingMode(PaletteSetId paletteSetId, DockingMode dockingMode)
        {
            lock (_syncRoot)
                GetPaletteSet(paletteSetId).DockingMode = dockingMode;
        }

        /// <summary>
        /// Docks the set's control bar to the orientation; a non-empty rectangle also gives the bar
        /// its size, and the reactors of the set's palettes are told of a changed size.
        /// </summary>
        public void RestoreControlBar(PaletteSetId paletteSetId, PaletteSetPreferredOrientation orientation, CadPaletteRect rect)
        {
            ICadPaletteReactor[] reactors = Array.Empty<ICadPaletteReactor>();
            CadPaletteDimensions size;
            lock (_syncRoot)
            {
                var paletteSet = GetPaletteSet(paletteSetId);
                paletteSet.Orientation = orientation;
                size = paletteSet.Size;
                if (!rect.IsEmpty && (rect.Width != size.Width || rect.Height != size.Height))
                {
                    size = new CadPaletteDimensions(rect.Width, rect.Height);
                    paletteSet.Size = size;
                    reactors = paletteSet.Palettes.SelectMany(id => _palettes[id].Reactors).ToArray();
                }
            }

            // Reactors are told outside the lock, as the host calls them from its own message loop.
            foreach (var reactor in reactors)
                reactor.OnSizeChanged(size);
        }

        public void Show(PaletteSetId paletteSetId)
        {
            lock (_syncRoot)
                GetPaletteSet(paletteSetId).IsVisible = true;
        }

        public void Hide(PaletteSetId paletteSetId)
        {
            lock (_syncRoot)
                GetPaletteSet(paletteSetId).IsVisible = false;
        }

        /// <summary>
        /// Raises the set above the other palette sets.
        /// </summary>
        public void BringToTop(PaletteSetId paletteSetId)
        {
            lock (_syncRoot)
            {
                GetPaletteSet(paletteSetId);
                _zOrder.Remove(paletteSetId);
                _zOrder.Add(paletteSetId);
            }
        }

        public void SetActivePalette(PaletteSetId paletteSetId, PaletteId paletteId)
        {
            lock (_syncRoot)
            {
                var paletteSet = GetPaletteSet(paletteSetId);
                if (!paletteSet.Palettes.Contains(paletteId))
                    throw new ArgumentException("The palette set does not hold this palette.", nameof(paletteId));
                paletteSet.ActivePalette = paletteId;
            }
        }

        /// <summary>
        /// Adds a palette (tab) to the set; the first palette of a set becomes its active one. The
        /// focus adviser's advice sets whether the palette keeps keyboard focus.
        /// </summary>
        public PaletteId CreatePalette(PaletteSetId paletteSetId, string name, ICadPaletteFocusAdviser focusAdviser)
        {
            ArgumentNullException.ThrowIfNull(name);
            ArgumentNullException.ThrowIfNull(focusAdviser);
            PaletteId paletteId;
            PaletteState palette;
            lock (_syncRoot)
            {
                var paletteSet = GetPaletteSet(paletteSetId);
                paletteId = new PaletteId(Guid.NewGuid());
                palette = new PaletteState(name, focusAdviser, new IntPtr(++_lastWindowHandle));
                palette.FocusAdvisedHandler = (_, keepFocus) => SetKeepFocus(paletteId, keepFocus);
                _palettes.Add(paletteId, palette);
                paletteSet.Palettes.Add(paletteId);
                paletteSet.ActivePalette ??= paletteId;
            }

            palette.FocusAdviser.KeepFocusAdvised += palette.FocusAdvisedHandler;
            return paletteId;
        }

        public void SetKeepFocus(PaletteId paletteId, bool keepFocus)
        {
            lock (_syncRoot)
                GetPalette(paletteId).KeepFocus = keepFocus;
        }

        public IntPtr GetWindowHandle(PaletteId paletteId)
        {
            lock (_syncRoot)
                return GetPalette(paletteId).WindowHandle;
        }

        /// <summary>
        /// A palette fills its set's client area, so its size is the set's size.
        /// </summary>
        public CadPaletteDimensions GetSize(PaletteId paletteId)
        {
            lock (_syncRoot)
            {
                GetPalette(paletteId);
                return _paletteSets.Values.Single(paletteSet => paletteSet.Palettes.Contains(paletteId)).Size;
            }
        }

        public void AddReactor(PaletteId paletteId, ICadPaletteReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
                GetPalette(paletteId).Reactors.Add(reactor);
        }

        /// <summary>
        /// The set's palettes in the order they were created.
        /// </summary>
        public IReadOnlyList<PaletteId> GetPalettes(PaletteSetId paletteSetId)
        {
            lock (_syncRoot)
                return GetPaletteSet(paletteSetId).Palettes.ToArray();
        }

        public string GetName(PaletteId paletteId)
        {
            lock (_syncRoot)
                return GetPalette(paletteId).Name;
        }

        /// <summary>
        /// Removes the palette from the set and stops listening to its focus adviser; if it was the
        /// active palette, the first one left becomes active.
        /// </summary>
        public void DeletePalette(PaletteSetId paletteSetId, PaletteId paletteId)
        {
            PaletteState palette;
            lock (_syncRoot)
            {
                var paletteSet = GetPaletteSet(paletteSetId);
                if (!paletteSet.Palettes.Remove(paletteId))
                    throw new ArgumentException("The palette set does not hold this palette.", nameof(paletteId));
                palette = _palettes[paletteId];
                _palettes.Remove(paletteId);
                if (paletteSet.ActivePalette == paletteId)
                    paletteSet.ActivePalette = paletteSet.Palettes.FirstOrDefault();
            }

            palette.FocusAdviser.KeepFocusAdvised -= palette.FocusAdvisedHandler;
        }

        private PaletteSetState GetPaletteSet(PaletteSetId paletteSetId)
        {
            ArgumentNullException.ThrowIfNull(paletteSetId);
            return _paletteSets.TryGetValue(paletteSetId, out var paletteSet)
                ? paletteSet
                : throw new ArgumentException("Unknown palette set.", nameof(paletteSetId));
        }

        private PaletteState GetPalette(PaletteId paletteId)
        {
            ArgumentNullException.ThrowIfNull(paletteId);
            return _palettes.TryGetValue(paletteId, out var palette)
                ? palette
                : throw new ArgumentException("Unknown palette.", nameof(paletteId));
        }

        private sealed class PaletteSetState
        {
            public PaletteSetState(Guid persistentId, string name, CadPaletteSetParameters parameters)
            {
                PersistentId = persistentId;
                Name = name;
                Parameters = parameters;
                Size = new CadPaletteDimensions(parameters.Width, parameters.Height);
            }

            public Guid PersistentId { get; }

            public string Name { get; }

            public CadPaletteSetParameters Parameters { get; }

            public CadPaletteDimensions Size { get; set; }

            public DockingMode DockingMode { get; set; }

            public PaletteSetPreferredOrientation Orientation { get; set; }

            public bool IsVisible { get; set; }

            public List<PaletteId> Palettes { get; } = new();

            public PaletteId? ActivePalette { get; set; }
        }

        private sealed class PaletteState
        {
            public PaletteState(string name, ICadPaletteFocusAdviser focusAdviser, IntPtr windowHandle)
            {
                Name = name;
                FocusAdviser = focusAdviser;
                WindowHandle = windowHandle;
            }

            public string Name { get; }

            public ICadPaletteFocusAdviser FocusAdviser { get; }

            public IntPtr WindowHandle { get; }

            public EventHandler<bool>? FocusAdvisedHandler { get; set; }

            public bool KeepFocus { get; set; }

            public List<ICadPaletteReactor> Reactors { get; } = new();
        }
    }
}
