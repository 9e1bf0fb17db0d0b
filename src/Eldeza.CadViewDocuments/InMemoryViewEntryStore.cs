using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The holder's bookkeeping of <see cref="IViewHandle"/>s. The record-shaped primitive types
/// (<see cref="TrackedView"/>) are immutable: every "mutation" rebinds a struct value held in
/// a private <c>Dictionary</c>. The store IS the place that mutates; holders mutate through here.
/// </summary>
/// <remarks>
/// Each <see cref="TrackedView"/> wraps an <see cref="Entry"/>:
/// - <see cref="ViewKind.PendingReopen"/>: pending reopen; no <c>DatabaseId</c>, no <c>FilePath</c>.
/// - <see cref="ViewKind.UserOwned"/>: user-opened; <c>DatabaseId</c> is <c>null</c>; carries <c>FilePath</c>.
/// - <see cref="ViewKind.HolderOwned"/>: a holder-owned view, the only kind that carries a <see cref="CadDatabaseId"/>; carries <c>FilePath</c>.
/// </remarks>
internal sealed class InMemoryViewEntryStore
{
    /// <summary>
    /// PendingReopen is declared first so it is the enum's zero value, which makes a default Entry
    /// read as pending.
    /// </summary>
    private enum ViewKind { PendingReopen, UserOwned, HolderOwned }

    // One shared value for every pending view.
    private static readonly Entry PendingEntry = Entry.Pending();

    /// <summary>
    /// A view absent from this map is closed; there is no separate closed state.
    /// </summary>
    private readonly Dictionary<ViewId, TrackedView> _trackedViews = [];

    /// <summary>The kind union as three factories: <see cref="ViewKind.PendingReopen"/> (with the shared <c>PendingEntry</c>) has no payload. The hold count lives outside `Entry`, on the <see cref="TrackedView"/> wrapper.</summary>
    private readonly record struct Entry
        : IEquatable<Entry>
    {
        /// <summary>
        /// Only the three factories call this, so the kind and payload always agree: DatabaseId is
        /// set only for HolderOwned, FilePath for every kind except PendingReopen.
        /// </summary>
        private Entry(ViewKind kind, CadDatabaseId? databaseId, string? filePath)
        {
            Kind = kind;
            DatabaseId = databaseId;
            FilePath = filePath;
        }

        /// <summary>The kind of the entry; <see cref="ViewKind.PendingReopen"/> is the zero case.</summary>
        public ViewKind Kind { get; }
        /// <summary>The CAD database id for a <see cref="ViewKind.HolderOwned"/> view, and <c>null</c> otherwise.</summary>
        public CadDatabaseId? DatabaseId { get; }
        /// <summary>The file path for a <see cref="ViewKind.UserOwned"/> or <see cref="ViewKind.HolderOwned"/> view, and <c>null</c> for <see cref="ViewKind.PendingReopen"/>.</summary>
        public string? FilePath { get; }

        /// <summary>A pending-reopen entry; identical for every pending view, so the one shared <c>PendingEntry</c> instance is used.</summary>
        public static Entry Pending() => new(ViewKind.PendingReopen, databaseId: null, filePath: null);

        /// <summary>
        /// The path is required so that TryFindViewByFilePath can match a user-owned view.
        /// </summary>
        public static Entry UserOwned(string filePath)
        {
            Guard.ThrowIf.Argument.IsNull(filePath);
            return new(ViewKind.UserOwned, databaseId: null, filePath);
        }

        /// <summary>
        /// Both values are required because DrainUnheld and CloseAndDrain hand the id back for
        /// disposal and the path is how TryFlipToUserOwned finds the view.
        /// </summary>
        public static Entry HolderOwned(CadDatabaseId databaseId, string filePath)
        {
            Guard.ThrowIf.Argument.IsNull(databaseId);
            Guard.ThrowIf.Argument.IsNull(filePath);
            return new(ViewKind.HolderOwned, databaseId, filePath);
        }
    }

    /// <summary>
    /// Pairs an <see cref="Entry"/> with its hold count. Once the count would drop to zero,
    /// an entry that is not holder-owned is dropped from the dictionary instead of storing
    /// the zero, so every writer must apply that rule; a holder-owned entry stays at zero.
    /// </summary>
    private readonly record struct TrackedView
        : IEquatable<TrackedView>
    {
        /// <summary>
        /// Not validated here; SetOrUntrack enforces the rule that a zero count is kept only for
        /// holder-owned entries.
        /// </summary>
        private TrackedView(Entry entry, int holdCount)
        {
            Entry = entry;
            HoldCount = holdCount;
        }

        /// <summary>The discriminated per-view entry (kind + payload).</summary>
        public Entry Entry { get; }
        /// <summary>The number of live holds on the view; only a holder-owned view is stored at zero.</summary>
        public int HoldCount { get; }

        /// <summary>A fresh <c>TrackedView</c> for a first hold: the entry paired with a count of 1.</summary>
        public static TrackedView FirstHold(Entry entry) => new(entry, holdCount: 1);

        /// <summary>A copy with one more hold outstanding.</summary>
        public TrackedView Held() => new(Entry, HoldCount + 1);

        /// <summary>A copy with one fewer hold outstanding; the caller drops the entry when this would reach zero on an evictable entry.</summary>
        public TrackedView Released() => new(Entry, HoldCount - 1);

        /// <summary>A copy carrying a new <paramref name="entry"/>; the hold count is preserved.</summary>
        public TrackedView Rebound(Entry entry) => new(entry, HoldCount);
    }

    /// <summary>Whether the view is tracked, i.e. not closed.</summary>
    public bool IsTracked(ViewId viewId)
        => _trackedViews.ContainsKey(viewId);

    /// <summary>
    /// Takes one hold on the view. Returns <c>false</c> when the view is not tracked (closed).
    /// </summary>
    public bool TryIncrementHoldCount(ViewId viewId)
    {
        // An untracked view is closed, so a hold cannot revive it.
        if (!_trackedViews.TryGetValue(viewId, out TrackedView trackedView))
        {
            return false;
        }
        // Adding a hold never yields zero, so this always stores the view.
        SetOrUntrack(viewId, trackedView.Held());
        return true;
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate id, so a view already tracked cannot be re-added under
    /// any kind.
    /// </summary>
    public void AddPendingView(ViewId viewId)
        => _trackedViews.Add(viewId, TrackedView.FirstHold(PendingEntry));

    public void AddUserOwned(ViewId viewId, string filePath)
    {
        Guard.ThrowIf.Argument.IsNull(filePath);
        _trackedViews.Add(viewId, TrackedView.FirstHold(Entry.UserOwned(filePath)));
    }

    public void AddHolderOwned(ViewId viewId, CadDatabaseId databaseId, string filePath)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);
        Guard.ThrowIf.Argument.IsNull(filePath);
        _trackedViews.Add(viewId, TrackedView.FirstHold(Entry.HolderOwned(databaseId, filePath)));
    }

    /// <summary>
    /// Drops one hold on the view; a view that is not holder-owned loses its map entry with
    /// its last hold gone, while a holder-owned view with holds 0 stays until a drain reclaims it.
    /// </summary>
    public void ReleaseHold(ViewId viewId)
    {
        // A holder-owned view already at zero is left alone, so the count never goes negative and
        // repeat releases are no-ops.
        if (!_trackedViews.TryGetValue(viewId, out TrackedView trackedView) || trackedView.HoldCount is 0)
        {
            return;
        }
        // For a non-holder-owned view, going from one hold to zero removes it from the map, which
        // closes the view.
        SetOrUntrack(viewId, trackedView.Released());
    }

    /// <summary>
    /// Rebinds a holder-owned view to its path as user-owned. Preserves the hold count.
    /// Returns the captured <see cref="CadDatabaseId"/> so the caller can detach the
    /// holder-owned body; <c>false</c> when the path is not held, or is not held holder-owned.
    /// </summary>
    public bool TryFlipToUserOwned(string filePath, [MaybeNullWhen(false)] out CadDatabaseId capturedDatabaseId)
    {
        Guard.ThrowIf.Argument.IsNull(filePath);
        capturedDatabaseId = null;
        // The path match ignores case, and the first match wins if two views share a path.
        if (!TryFindViewByFilePath(filePath, out ViewId viewId))
        {
            return false;
        }
        TrackedView trackedView = _trackedViews[viewId];
        // A non-holder-owned match (user-owned or pending) means nothing to flip here.
        if (trackedView.Entry is { Kind: ViewKind.HolderOwned, DatabaseId: { } databaseId, FilePath: { } entryFilePath })
        {
            capturedDatabaseId = databaseId;
            // The stored path is reused, so the view keeps its original path casing rather than
            // the caller's.
            SetOrUntrack(viewId, trackedView.Rebound(Entry.UserOwned(entryFilePath)));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Whether a path is held by a user-owned view.
    /// </summary>
    public bool TryGetUserOwnedView(string filePath, out ViewId viewId)
    {
        Guard.ThrowIf.Argument.IsNull(filePath);
        if (!TryFindViewByFilePath(filePath, out viewId))
        {
            return false;
        }
        // A pending view has no path, so it never matches here.
        return _trackedViews[viewId] is { Entry.Kind: ViewKind.UserOwned } ;
    }

    /// <summary>
    /// Rebinds a tracked view to the database its holder reopened. Preserves the hold count.
    /// The caller is responsible for any old database detach.
    /// </summary>
    public void RebindToHolderOwnedDatabase(ViewId viewId, CadDatabaseId freshDatabaseId, string filePath)
    {
        Guard.ThrowIf.Argument.IsNull(freshDatabaseId);
        Guard.ThrowIf.Argument.IsNull(filePath);
        // The indexer throws KeyNotFoundException when the view is not tracked; the caller must
        // know the view is tracked.
        SetOrUntrack(viewId, _trackedViews[viewId].Rebound(Entry.HolderOwned(freshDatabaseId, filePath)));
    }

    /// <summary>
    /// Moves a tracked holder-owned view into the pending-reopen state, surrendering its
    /// current database id for the caller to detach and clearing <c>FilePath</c>.
    /// The hold count is preserved. When the view is not a tracked holder-owned view,
    /// nothing changes and <c>false</c> is returned, so the caller knows there is no body to detach.
    /// </summary>
    public bool TryDetachToPendingReopen(ViewId viewId, [MaybeNullWhen(false)] out CadDatabaseId databaseIdToDetach)
    {
        databaseIdToDetach = null;
        if (_trackedViews.TryGetValue(viewId, out TrackedView trackedView) &&
            trackedView.Entry is { Kind: ViewKind.HolderOwned, DatabaseId: { } databaseId })
        {
            // If the hold count is zero, SetOrUntrack drops the now-pending view instead of
            // storing it, yet the id is still handed back for detaching.
            SetOrUntrack(viewId, trackedView.Rebound(PendingEntry));
            databaseIdToDetach = databaseId;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Whether the view is in the pending-reopen state.
    /// </summary>
    public bool HasPendingReopen(ViewId viewId)
        => _trackedViews.TryGetValue(viewId, out TrackedView trackedView) &&
            trackedView.Entry.Kind is ViewKind.PendingReopen;

    /// <summary>
    /// Moves a tracked view into the pending-reopen state, clearing <c>DatabaseId</c>
    /// and <c>FilePath</c>. The hold count is preserved. No-op when the view is not tracked.
    /// </summary>
    public void MoveToPendingReopen(ViewId viewId)
    {
        if (_trackedViews.TryGetValue(viewId, out TrackedView trackedView))
        {
            // Same rule as in TryDetachToPendingReopen: a pending view with a zero count is
            // removed rather than stored.
            SetOrUntrack(viewId, trackedView.Rebound(PendingEntry));
        }
    }

    public void CommitPendingReopenAsUserOwned(ViewId viewId, string filePath)
    {
        Guard.ThrowIf.Argument.IsNull(filePath);
        CommitPendingReopen(viewId, Entry.UserOwned(filePath));
    }

    public void CommitPendingReopenAsHolderOwned(ViewId viewId, CadDatabaseId freshDatabaseId, string filePath)
    {
        Guard.ThrowIf.Argument.IsNull(freshDatabaseId);
        Guard.ThrowIf.Argument.IsNull(filePath);
        CommitPendingReopen(viewId, Entry.HolderOwned(freshDatabaseId, filePath));
    }

    private void CommitPendingReopen(ViewId viewId, Entry committed)
    {
        // Only a pending view may be committed; committing twice, or committing a view that is
        // closed or already committed, fails this check.
        Guard.ThrowIf.Invariant.Failed(
            _trackedViews.TryGetValue(viewId, out TrackedView trackedView) &&
            trackedView.Entry.Kind is ViewKind.PendingReopen,
            "Pending reopen must exist at commit");
        // If this commit makes a holder-owned view with zero holds, it is kept; if it makes a
        // user-owned view with zero holds, it is dropped.
        SetOrUntrack(viewId, trackedView.Rebound(committed));
    }

    /// <summary>
    /// Drops every tracked view and surrenders the holder-owned databases for disposal.
    /// User-owned views carry null <c>DatabaseId</c> by design and are excluded.
    /// </summary>
    public List<CadDatabaseId> CloseAndDrain()
    {
        // The null-forgiving operator relies on the invariant that every HolderOwned entry carries
        // a DatabaseId.
        List<CadDatabaseId> disposableDatabaseIds = _trackedViews.Values
            .Where(trackedView => trackedView.Entry.Kind is ViewKind.HolderOwned)
            .Select(trackedView => trackedView.Entry.DatabaseId!)
            .ToList();
        _trackedViews.Clear();
        return disposableDatabaseIds;
    }

    /// <summary>
    /// Drops every unheld tracked view and surrenders the holder-owned databases for disposal.
    /// Held views stay with their databases.
    /// </summary>
    public List<CadDatabaseId> DrainUnheld()
    {
        // Ids are collected first and removed afterwards because removing from a Dictionary while
        // enumerating it throws.
        List<CadDatabaseId> disposableDatabaseIds = [];
        List<ViewId> unheldViewIds = [];
        foreach ((ViewId viewId, TrackedView trackedView) in _trackedViews)
        {
            // Only holder-owned views can be stored at zero, so in practice this drains only
            // holder-owned views.
            if (trackedView.HoldCount is 0)
            {
                unheldViewIds.Add(viewId);
                if (trackedView.Entry is { Kind: ViewKind.HolderOwned, DatabaseId: { } databaseId })
                {
                    disposableDatabaseIds.Add(databaseId);
                }
            }
        }
        foreach (ViewId viewId in unheldViewIds)
        {
            _trackedViews.Remove(viewId);
        }
        return disposableDatabaseIds;
    }

    /// <summary>Stores the view, or drops it when its last hold is gone and it is not holder-owned.</summary>
    private void SetOrUntrack(ViewId viewId, TrackedView trackedView)
    {
        // Closed is the absence from the map.
        if (trackedView.HoldCount is 0 &&
            trackedView.Entry.Kind is not ViewKind.HolderOwned)
        {
            // For example, releasing a user-owned view's only hold gives 1 − 1 = 0, so the view is
            // removed here.
            _trackedViews.Remove(viewId);
            return;
        }
        // Holder-owned views are stored even at zero holds so that a later drain can return their
        // database for disposal.
        _trackedViews[viewId] = trackedView;
    }

    private bool TryFindViewByFilePath(string filePath, out ViewId viewId)
    {
        foreach ((ViewId candidateViewId, TrackedView trackedView) in _trackedViews)
        {
            // A pending entry has a null FilePath, so it never matches a non-null path.
            if (string.Equals(trackedView.Entry.FilePath, filePath, StringComparison.OrdinalIgnoreCase))
            {
                viewId = candidateViewId;
                return true;
            }
        }
        viewId = default;
        return false;
    }
}
