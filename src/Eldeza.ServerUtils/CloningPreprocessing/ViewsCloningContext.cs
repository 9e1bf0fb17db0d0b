/*
 * Captures the source and destination views of a clone and classifies them once, at construction,
 * as unavailable, different or the same.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ServerUtils.CloningPreprocessing;

internal sealed class ViewsCloningContext
{
    public ViewsCloningContext(IReadOnlyProductView? sourceView, IProductView? destinationView)
    {
        SourceView = sourceView;
        DestinationView = destinationView;
        ViewsStatus = GetViewsStatus();
    }

    public IReadOnlyProductView? SourceView { get; }

    public IProductView? DestinationView { get; }

    public ViewsCloningContextStatus ViewsStatus { get; }

    /// <summary>
    /// A true result guarantees that both views are non-null, so callers can use them without
    /// further null checks.
    /// </summary>
    [MemberNotNullWhen(returnValue: true, nameof(SourceView), nameof(DestinationView))]
    public bool AreViewsSameAndNotNull => ViewsStatus == ViewsCloningContextStatus.ViewsAreSame;

    private ViewsCloningContextStatus GetViewsStatus()
    {
        // A missing view on either side wins over the id comparison. For example, a null source
        // view gives ViewsAreNotAvailable even when a destination view exists.
        if (SourceView is null || DestinationView is null)
            return ViewsCloningContextStatus.ViewsAreNotAvailable;

        if (SourceView.Id != DestinationView.Id)
            return ViewsCloningContextStatus.ViewsAreNotSame;

        return ViewsCloningContextStatus.ViewsAreSame;
    }
}
