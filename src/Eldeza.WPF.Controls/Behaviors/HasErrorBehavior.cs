/*
 * Mirrors a data context's HasError flag onto the attached element as a read-only attached
 * property. The behavior listens to PropertyChanged on the current data context when that context
 * implements both IHasErrorProvider and INotifyPropertyChanged. It resubscribes whenever
 * DataContext changes and copies HasError across each time a HasError change is announced. Any
 * other kind of data context sets the flag to false.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Interactivity;
using Prisarix.Common.Guard;

namespace Eldeza.WPF.Controls.Behaviors;

public sealed class HasErrorBehavior : Behavior<FrameworkElement>
{
    /// <summary>
    /// This is a read-only registration: only code holding this key can set the value, which
    /// happens through the private HasError setter.
    /// </summary>
    private static readonly DependencyPropertyKey HasErrorPropertyKey =
        DependencyProperty.RegisterAttachedReadOnly(nameof(HasError), typeof(bool), typeof(HasErrorBehavior), new PropertyMetadata(false));

    private static readonly DependencyProperty HasErrorProperty =
        HasErrorPropertyKey.DependencyProperty;

    public bool HasError
    {
        // The value lives on the associated element, not on the behavior. With no element
        // attached, the getter returns false and the setter does nothing.
        get => (bool)(((DependencyObject)AssociatedObject)?.GetValue(HasErrorProperty) ?? false);
        private set => ((DependencyObject)AssociatedObject)?.SetValue(HasErrorPropertyKey, value);
    }

    protected override void OnAttached()
    {
        ThrowIf.Field.IsNull(AssociatedObject);

        AssociatedObject.DataContextChanged += OnDataContextChanged;
        SubscribeToDataContext(AssociatedObject.DataContext);
    }

    protected override void OnDetaching()
    {
        ThrowIf.Field.IsNull(AssociatedObject);

        // Unsubscribes before unhooking DataContextChanged, then resets the element's flag to
        // false.
        UnsubscribeFromDataContext(AssociatedObject.DataContext);
        AssociatedObject.DataContextChanged -= OnDataContextChanged;

        HasError = false;
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs eventArgs)
    {
        // The old context is dropped first, so the handler is never attached to two contexts at
        // once.
        UnsubscribeFromDataContext(eventArgs.OldValue);
        SubscribeToDataContext(eventArgs.NewValue);
    }

    private void OnDataContextPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
    {
        // Notifications about any other property are ignored.
        if (sender is IHasErrorProvider hasErrorProvider && eventArgs.PropertyName == nameof(IHasErrorProvider.HasError))
        {
            HasError = hasErrorProvider.HasError;
        }
    }

    private void SubscribeToDataContext(object dataContext)
    {
        if (dataContext is IHasErrorProvider hasErrorProvider &&
            hasErrorProvider is INotifyPropertyChanged notifyPropertyChanged)
        {
            notifyPropertyChanged.PropertyChanged += OnDataContextPropertyChanged;

            HasError = hasErrorProvider.HasError;
        }
        else
        {
            HasError = false;
        }
    }

    private void UnsubscribeFromDataContext(object dataContext)
    {
        // Removing a handler that was never added does nothing on a standard event, so any
        // INotifyPropertyChanged context can be passed here.
        if (dataContext is INotifyPropertyChanged notifyPropertyChanged)
        {
            notifyPropertyChanged.PropertyChanged -= OnDataContextPropertyChanged;
        }
    }
}
