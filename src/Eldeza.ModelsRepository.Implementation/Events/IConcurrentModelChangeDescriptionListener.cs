/*
 * Declares callbacks for batches of model changes, VCS changes and local-changes-list changes,
 * plus a subscription handle with Unsubscribe.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal interface IConcurrentModelChangeDescriptionListener
{
    void OnModelChanged( ReadOnlyList<ModelChangeDescription> changeDescriptions );
    void OnVCSChanged();

    void OnLocalChangesListChanged();
}

internal interface IEventSubscription
{
    void Unsubscribe();
}
