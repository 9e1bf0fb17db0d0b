/*
 * Event data naming the view that was activated.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
	public sealed class ViewActivatedEventArgs : EventArgs
	{
		public ViewActivatedEventArgs(ViewId viewId)
		{
			ViewId = viewId;
		}

		public ViewId ViewId { get; }
	}
}
