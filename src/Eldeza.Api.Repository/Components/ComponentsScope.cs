using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using Prisarix.Scaffolding;

namespace Eldeza.Api.Repository.Components;

/// <summary>
/// Holds shared components by exact type. Lookups that miss here fall back to the base scope, and a
/// type may be registered only once across the whole chain of scopes. Components are disposed in
/// reverse order of creation.
/// </summary>
[PublicAPI]
[Localizable(false)]
internal class ComponentsScope : Disposable
{
    /// <summary>
    /// Set only after every eager creator has run, so creators may still resolve other components
    /// while the scope is sealing.
    /// </summary>
    private bool _sealed;

    /// <summary>
    ///     Gets the scope to be used for components registration upon resolution request if the requested component is not
    ///     registered in the current scope.
    /// </summary>
    private ComponentsScope BaseScope { get; }

    private readonly Dictionary<Type, Func<object>> _creators = new();

    /// <summary>
    /// Deferred components live outside _creators, so Seal never creates them; each is built on its
    /// first resolution.
    /// </summary>
    private readonly Dictionary<Type, Lazy<object>> _deferredComponents = new();

    private readonly Dictionary<Type, object> _components = new();

    /// <summary>
    /// LIFO order means a component is disposed before anything it resolved during its own
    /// creation, because its dependencies finished creating first.
    /// </summary>
    private readonly Stack<object> _createdComponents = new();

    /// <summary>
    /// Compares by reference, so an instance returned by several factories, such as one shared
    /// through RegisterAs, is pushed and disposed only once.
    /// </summary>
    private readonly HashSet<object> _trackedComponents = new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Lists the types currently under creation, innermost last, and is used to detect cycles.
    /// </summary>
    private readonly List<Type> _resolutionPath = new();

    /// <summary>
    ///     Initializes a new instance of the <see cref="ComponentsScope" /> class.
    /// </summary>
    /// <param name="baseScope">A scope to be used for components registration upon resolution request if the requested component is not registered in the current scope.</param>
    internal ComponentsScope(ComponentsScope? baseScope) => BaseScope = baseScope!;

    /// <summary>
    ///     Seals the scope making it impossible to change it.
    /// </summary>
    protected void Seal()
    {
        ThrowIfDisposed();
        ThrowIfSealed();

        // Iterates over a copy because creating a component may resolve others, and the dictionary
        // must not be enumerated while that happens.
        foreach (Type type in _creators.Keys.ToList())
            GetOrCreateComponent(type);

        _sealed = true;
    }

    /// <summary>
    ///     Resolves a component of the specified type.
    /// </summary>
    /// <typeparam name="T">A type of the component.</typeparam>
    /// <returns>A resolved component.</returns>
    /// <exception cref="InvalidOperationException">The component is not registered in the scope.</exception>
    internal T Resolve<T>() where T : class => (T)Resolve(typeof(T));

    /// <summary>
    ///     Attempts to resolve a component of the specified type.
    /// </summary>
    /// <param name="type">A component type.</param>
    /// <param name="component">The resolved component, or null when the component is not registered.</param>
    /// <returns>true if the component was resolved; otherwise, false.</returns>
    internal bool TryResolve(
        Type type,
        [MaybeNullWhen(false)]
        out object component
    )
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(type);

        if (TryGetComponent(type, out object? availableComponent))
        {
            component = availableComponent;
            return true;
        }

        // The comparison to null! is a plain null check, written to satisfy the non-nullable
        // property type.
        if (BaseScope != null!)
            return BaseScope.TryResolve(type, out component);

        component = null;
        return false;
    }

    private object Resolve(Type type)
    {
        ThrowIfDisposed();

        if (TryGetComponent(type, out object? component))
            return component;

        if (BaseScope != null!)
            return BaseScope.Resolve(type);

        throw new InvalidOperationException("Component of type " + type.FullName! + " is not registered");
    }

    private bool TryGetComponent(
        Type type,
        [MaybeNullWhen(false)]
        out object component
    )
    {
        if (_deferredComponents.TryGetValue(type, out var lazyComponent))
        {
            // Lazy.Value rethrows a cached exception on later reads if the creator failed, so a
            // failed deferred component keeps failing.
            lock (_resolutionPath)
                component = lazyComponent.Value;
            return true;
        }

        if (_creators.ContainsKey(type))
        {
            component = GetOrCreateComponent(type);
            return true;
        }

        component = null;
        return false;
    }

    private object GetOrCreateComponent(Type type) =>
        _components.TryGetValue(type, out object? component)
            ? component
            : (_components[type] = CreateComponent(type, _creators[type]));

    private object CreateComponent(
        Type type,
        Func<object> creator
    )
    {
        // Reentering a type already on the path means its creator depends on itself, for example A
        // -> B -> A; without this check the creation would recurse until the stack overflows.
        if (_resolutionPath.Contains(type))
        {
            string resolutionPath = string.Join(" -> ", _resolutionPath.Append(type).Select(static pathType => pathType.Name));

            throw new InvalidOperationException("Cyclic dependency detected while resolving component: " + resolutionPath);
        }
        
        _resolutionPath.Add(type);

        try
        {
            object? component = creator();

            if (component == null)
            {
                throw new InvalidOperationException("Factory for component of type " + type.FullName +
                                                    " returned null");
            }

            if (!IsTrackedByBaseScope(component) && _trackedComponents.Add(component))
                _createdComponents.Push(component);

            return component;
        }
        finally
        {
            // Runs even when the creator throws, so a failed creation does not leave its type on
            // the path and make later resolutions look cyclic.
            _resolutionPath.RemoveAt(_resolutionPath.Count - 1);
        }
    }

    /// <summary>
    ///     Registers a component of the specified type in the scope using a creator. The component is created upon first resolution or when the scope is sealed.
    /// </summary>
    /// <typeparam name="T">A component type.</typeparam>
    /// <param name="creator">A function creating the component.</param>
    /// <exception cref="InvalidOperationException">A component of this type is already registered.</exception>
    protected void Register<T>(Func<T> creator)
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(creator);

        ThrowIfSealed();
        // Checks the base scopes too, so a child scope cannot shadow a type registered above it.
        ThrowIfAlreadyRegistered<T>();

        _creators[typeof(T)] = CreateComponentCreator(creator);
    }

    /// <summary>
    ///     Registers a ready-to-use component of the specified type.
    /// </summary>
    /// <typeparam name="T">A component type.</typeparam>
    /// <param name="component">A component.</param>
    /// <exception cref="InvalidOperationException">A component of this type is already registered.</exception>
    protected void Register<T>([DisallowNull] T component)
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(component);

        // The instance is tracked like a created one, so the scope disposes it even though the
        // scope did not construct it.
        Register(() => component);
    }

    /// <summary>
    ///     Registers a component of the specified type in the scope using a creator. The component is created upon first resolution.
    /// </summary>
    /// <typeparam name="T">A component type.</typeparam>
    /// <param name="creator">A function creating the component.</param>
    /// <exception cref="InvalidOperationException">A component of this type is already registered.</exception>
    protected void RegisterDeferred<T>(Func<T> creator)
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(creator);

        ThrowIfSealed();
        ThrowIfAlreadyRegistered<T>();

        Func<object> componentCreator = CreateComponentCreator(creator);

        // With ExecutionAndPublication, concurrent first resolutions run the creator once. Reads
        // of the Lazy are made under a lock on _resolutionPath, which is not thread-safe itself.
        _deferredComponents[typeof(T)] = new Lazy<object>(() => CreateComponent(typeof(T), componentCreator),
            LazyThreadSafetyMode.ExecutionAndPublication);
    }

    /// <summary>
    ///     Registers existing type as the specified type in the scope.
    /// </summary>
    /// <typeparam name="TImplementation">A type to register.</typeparam>
    /// <typeparam name="TService">Service type.</typeparam>
    /// <exception cref="InvalidOperationException">A component of this type is already registered.</exception>
    protected void RegisterAs<TImplementation, TService>()
        where TImplementation : class, TService
        where TService : class
    {
        ThrowIfDisposed();
        ThrowIfSealed();
        ThrowIfAlreadyRegistered<TService>();

        // Resolves the implementation when the service is first created, so both types share one
        // instance; the implementation must itself be registered.
        _creators[typeof(TService)] = Resolve<TImplementation>;
    }

    private bool IsTrackedByBaseScope(object component) =>
        BaseScope != null! &&
        (BaseScope._trackedComponents.Contains(component) || BaseScope.IsTrackedByBaseScope(component));

    private static Func<object> CreateComponentCreator<T>(Func<T> creator) => () =>
    {
        T? result = creator();

        if (result == null)
            throw new InvalidOperationException("Factory for component of type " + typeof(T).FullName + " returned null");

        return result;
    };

    private void ThrowIfSealed()
    {
        if (_sealed)
            throw new InvalidOperationException("Scope is sealed and cannot be changed");
    }

    private void ThrowIfAlreadyRegistered<T>()
    {
        if (_creators.ContainsKey(typeof(T)) ||
            _deferredComponents.ContainsKey(typeof(T)))
        {
            throw new InvalidOperationException("Component of type " + typeof(T).FullName + " is already registered");
        }

        BaseScope?.ThrowIfAlreadyRegistered<T>();
    }

    /// <inheritdoc />
    protected override void FreeManagedResources()
    {
        List<Exception>? exceptions = null;
        
        // Disposal keeps going after a failure, so one throwing component does not leave the rest
        // undisposed; all failures are reported together at the end.
        while (_createdComponents.Count > 0)
        {
            try
            {
                (_createdComponents.Pop() as IDisposable)?.Dispose();
            }
            catch (Exception exc)
            {
                (exceptions ??= new List<Exception>()).Add(exc);
            }
        }
        
        _components.Clear();
        _deferredComponents.Clear();
        _trackedComponents.Clear();

        if (exceptions != null)
        {
            throw new AggregateException($"One or more components threw while being disposed",
                exceptions);
        }
    }
}
