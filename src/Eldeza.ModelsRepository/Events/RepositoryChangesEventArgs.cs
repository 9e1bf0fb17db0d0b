/*
 * Carries a batch of repository changes as a read-only list pairing each object type with its
 * change event arguments; the list is kept as given and must not be null.
 */
using System;
using System.Collections.Generic;

using Prisarix.Common.Guard;

// ReSharper disable once CheckNamespace
namespace Eldeza.ModelsRepository.Events
{
    public sealed class RepositoryChangesEventArgs : EventArgs
    {
        public RepositoryChangesEventArgs(IReadOnlyList<(Type objectType, EventArgs changeArgs)> events)
        {
            ThrowIf.Argument.IsNull(events, nameof(events));
            Events = events;
        }

        public IReadOnlyList<(Type objectType, EventArgs changeArgs)> Events { get; }
    }
}
