/*
 * Forwards the three publish calls unchanged to one nested publisher, held in a stack-only ref
 * struct that cannot be boxed or stored in a class field. A default instance skips the
 * constructor's null check and holds no nested publisher.
 */
using Eldeza.ModelsRepository.DataProvider;
using Guard;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

internal readonly ref struct NestedRepositoryEventPublisher
{
    private readonly IRepositoryEventPublisherInternal _nested;
    public NestedRepositoryEventPublisher(IRepositoryEventPublisherInternal nested)
    {
        ThrowIf.Argument.IsNull(nested, nameof(nested));
        _nested = nested;
    }

    public void PublishChanges(Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<ChangeDescription> changeDescriptions)
    {
        // An uninitialized list is rejected here, before anything reaches the nested publisher.
        ThrowIf.Argument.IsStructNotInitialized(changeDescriptions.IsValid, nameof(changeDescriptions));
        _nested.PublishChanges(changeDescriptions);
    }

    public void PublishVCSChanged()
    {
        _nested.PublishVCSChanged();
    }

    public void PublishLocalChangesListChanged()
    {
        _nested.PublishLocalChangesListChanged();
    }
}
