/*
 * Event arguments naming the table view whose opening was requested.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class TableViewOpenRequestedEventArgs : EventArgs
    {
        public TableViewOpenRequestedEventArgs(ViewId tableViewId)
        {
            TableViewId = tableViewId;
        }

        public ViewId TableViewId
        {
            get;
        }
    }
}
