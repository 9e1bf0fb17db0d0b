/*
 * Forwards each source-scene-updated message in a pack to the clip redraw scheduler, keyed by the
 * message's view id. Any deduplication is left to the scheduler, and the work finishes before
 * OnRaise returns.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Editor.Basic.Events.Views;

namespace Eldeza.CadViewDocuments.Synchronization;

/// <summary>
/// Turns every source-scene-updated message into a clip redraw request for that view, in pack
/// order.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSourceSceneUpdatedClipRedrawReactor :
	IConcurrentEventSubscriber<object, SourceSceneUpdatedEventArgs,
		IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
	private readonly IConcurrentSourceViewClipRedrawScheduler _scheduler;

	public ConcurrentSourceSceneUpdatedClipRedrawReactor(IConcurrentSourceViewClipRedrawScheduler scheduler)
	{
		Guard.ThrowIf.Argument.IsNull(scheduler);

		_scheduler = scheduler;
	}

	public Task OnRaise(EventPack<SourceSceneUpdatedEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack);

		foreach (var eventMessage in pack)
		{
			// Several messages for the same view are not collapsed here, so each one becomes its
			// own request.
			_scheduler.RequestRedrawForSourceView(eventMessage.EventArgs.ViewId);
		}

		// The requests are made synchronously, so a completed task is returned.
		return Task.CompletedTask;
	}
}
