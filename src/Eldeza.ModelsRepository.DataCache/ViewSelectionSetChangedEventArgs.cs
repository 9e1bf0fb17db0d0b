/*
 * Event data naming the view whose selection set changed.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
	public sealed class ViewSelectionSetChangedEventArgs : EventArgs
	{
		public ViewSelectionSetChangedEventArgs(ViewId viewId)
		{
			ViewId = viewId;
		}

		public ViewId ViewId { get; }
	}
}
