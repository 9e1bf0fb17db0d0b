/*
 * Creates WPF palette views on the UI dispatcher and keeps them enabled only while the project
 * manager is not busy. Each created element is tracked in a list, and a busy-state change enables
 * or disables every tracked element. Disposing a view removes it from the list and clears its
 * DataContext. The list is only touched inside dispatcher callbacks. Disposing the factory
 * unsubscribes from the busy indicator and leaves existing views as they are.
 */
using System.Windows;
using Eldeza.CadPlatform.Palettes;
using Eldeza.Core;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Project;
using Guard;
using Prisarix.Scaffolding;

namespace Eldeza.CadPalettes.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPaletteViewFactory : BaseDisposable, IConcurrentPaletteViewFactory
{
    private readonly IConcurrentProjectManagerBusyIndicator _projectManagerBusyIndicator;
    private readonly IConcurrentUIDispatcherManager _dispatcherManager;
    private readonly Action<FrameworkElement> _paletteViewDisposeAction;

    private readonly List<FrameworkElement> _createdFrameworkElements = new();

    public ConcurrentPaletteViewFactory(
        IConcurrentUIDispatcherManager dispatcherManager,
        IConcurrentProjectManagerBusyIndicator projectManagerBusyIndicator)
    {
        ThrowIf.Argument.IsNull(projectManagerBusyIndicator);
        ThrowIf.Argument.IsNull(dispatcherManager);
        _dispatcherManager = dispatcherManager;
        _projectManagerBusyIndicator = projectManagerBusyIndicator;
        // Created once and handed to every view, so that disposing any view routes back to this
        // factory's list.
        _paletteViewDisposeAction = RemoveFrameworkElement;
        _projectManagerBusyIndicator.IsBusyChanged += OnProjectManagerIsBusyChanged;
    }

    public IPaletteView CreateProjectRelatedPalette<TType>(params object[] args) where TType : FrameworkElement
        => new PaletteView(CreateFrameworkElement<TType>(args), _paletteViewDisposeAction);

    protected override void FreeManagedResources()
    {
        _projectManagerBusyIndicator.IsBusyChanged -= OnProjectManagerIsBusyChanged;
    }

    /// <summary>
    /// Wraps a created element; disposing it hands the element back to the factory through the
    /// callback rather than changing the element directly.
    /// </summary>
    private sealed class PaletteView : Disposable, IPaletteView, IPaletteViewInternal
    {
        private readonly Action<FrameworkElement> _disposeAction;

        public PaletteView(FrameworkElement element, Action<FrameworkElement> disposeAction)
        {
            ThrowIf.Argument.IsNull(disposeAction);
            ThrowIf.Argument.IsNull(element);
            UIElement = element;
            _disposeAction = disposeAction;
        }

        public FrameworkElement UIElement { get; }

        protected override void FreeManagedResources()
        {
            _disposeAction.Invoke(UIElement);
        }
    }

    private FrameworkElement CreateFrameworkElement<TType>(params object[] args) where TType : FrameworkElement
    {
        TType? hostElement = null;
        // The element is built inside the dispatcher callback and read from the captured local
        // after Invoke returns.
        _dispatcherManager.Invoke(() =>
        {
            hostElement = (TType?) Activator.CreateInstance(typeof(TType), args);

            if (hostElement is not null)
            {
                // New elements start disabled if the project manager is already busy, which keeps
                // them in line with elements created earlier.
                hostElement.IsEnabled = !_projectManagerBusyIndicator.IsProjectManagerBusy();
                _createdFrameworkElements.Add(hostElement);
            }
        });
        ThrowIf.Variable.IsNull(hostElement);
        return hostElement;
    }

    private void RemoveFrameworkElement(FrameworkElement frameworkElement)
    {
        _dispatcherManager.Invoke(() =>
        {
            _createdFrameworkElements.Remove(frameworkElement);
            // Clearing DataContext detaches the released view from its bound data.
            frameworkElement.DataContext = null;
        });
    }
    private void OnProjectManagerIsBusyChanged(object? sender, EventArgs eventArgs)
    {
        _dispatcherManager.Invoke(() =>
        {
            var isProjectManagerBusy = _projectManagerBusyIndicator.IsProjectManagerBusy();
            foreach (var frameworkElement in _createdFrameworkElements)
            {
                frameworkElement.IsEnabled = !isProjectManagerBusy;
            }
        });
    }
}
