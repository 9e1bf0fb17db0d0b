/*
 * Maintains a stack of publisher decorators above a root publisher and exposes its current top,
 * keeping the links as a doubly linked chain in two dictionaries. PushDecoratorToTop makes a new
 * decorator the top, linked to the previous top. RemoveDecorator unlinks a decorator from any
 * position and rejoins its neighbours. GetNestedPublisher lets a decorator find the layer directly
 * beneath it.
 */
using System.Collections.Generic;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Guard;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

#region RepositoryEventPublisherDecoratorsController

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class RepositoryEventPublisherDecoratorsController : IRepositoryEventPublisherDecoratorsController, IRepositoryEventPublishersProvider
{
    private readonly ILifetime _lifetime;
    /// <summary>
    /// _ownerToNested maps each decorator to the publisher directly below it; _nestedToOwner maps
    /// each layer that has a decorator above it to that decorator. The root appears only as a value
    /// in the first dictionary and as a key in the second.
    /// </summary>
    private readonly Dictionary<IRepositoryEventPublisherDecorator, IRepositoryEventPublisherInternal> _ownerToNested =
        new Dictionary<IRepositoryEventPublisherDecorator, IRepositoryEventPublisherInternal>();
    private readonly Dictionary<IRepositoryEventPublisherInternal, IRepositoryEventPublisherDecorator> _nestedToOwner =
        new Dictionary<IRepositoryEventPublisherInternal, IRepositoryEventPublisherDecorator>();

    public RepositoryEventPublisherDecoratorsController(ILifetime lifetime, IRootRepositoryEventPublisherInternal publisher)
    {
        ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        ThrowIf.Argument.IsNull(publisher, nameof(publisher));
        _lifetime = lifetime;
        TopPublisher = publisher;
    }

    public IRepositoryEventPublisherInternal TopPublisher { get; private set; }

    public TDecorator PushDecoratorToTop<TDecorator>(IFactory<TDecorator> decoratorFactory) where TDecorator : IRepositoryEventPublisherDecorator
    {
        ThrowIf.Argument.IsNull(decoratorFactory, nameof(decoratorFactory));
        TDecorator res = decoratorFactory.Create(_lifetime);
        // Add throws ArgumentException if the factory returns a decorator that is already in the
        // stack.
        _ownerToNested.Add(res, TopPublisher);
        _nestedToOwner.Add(TopPublisher, res);
        TopPublisher = res;
        return res;
    }

    public void RemoveDecorator(IRepositoryEventPublisherDecorator decorator)
    {
        ThrowIf.Argument.IsNull(decorator, nameof(decorator));
        // A decorator that is not in the stack fails here with KeyNotFoundException before any
        // link is changed.
        IRepositoryEventPublisherInternal nestedToOwner = _ownerToNested[decorator];
        // Top case, with stack Root, D1, D2: removing D2 drops both of its links and D1 becomes
        // the top.
        if (TopPublisher.Equals(decorator))
        {
            _ownerToNested.Remove(decorator);
            _nestedToOwner.Remove(nestedToOwner);
            TopPublisher = nestedToOwner;
        }
        else
        {
            // Middle case, with stack Root, D1, D2, D3, removing D2: nestedToOwner is D1 and
            // nested is D3, the decorator above; D3 is relinked to D1, and D2's entries are
            // dropped.
            IRepositoryEventPublisherDecorator nested = _nestedToOwner[decorator];
            _ownerToNested[nested] = nestedToOwner;
            _nestedToOwner[nestedToOwner] = nested;
            _ownerToNested.Remove(decorator);
            _nestedToOwner.Remove(decorator);
        }
    }

    public IRepositoryEventPublisherInternal GetNestedPublisher(IRepositoryEventPublisherDecorator decorator)
    {
        ThrowIf.Argument.IsNull(decorator, nameof(decorator));
        return _ownerToNested[decorator];
    }
}
#endregion
