using System.ComponentModel;
using Eldeza.Core.Wpf;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;

namespace Eldeza.PropertyPage.Gui.PropertyGrid;

/// <summary>
/// The base of the editors' property grid view models: holds the description of the edited object the grid shows,
/// tells the grid when it is replaced, and resolves each property's editor through the given editor resolvers.
/// </summary>
public abstract class ConcurrentPropertyGridViewModel : IConcurrentPropertyGridViewModel, INotifyPropertyChanged
{
    private volatile ObjectDescription? _objectDescription;

    protected ConcurrentPropertyGridViewModel(
        IReadOnlyList<IEditorResolver> editorResolvers,
        IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(editorResolvers, nameof(editorResolvers));
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
        PropertyGridEditorResolver = new PropertyGridEditorResolver(editorResolvers);
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Setting another description raises <see cref="PropertyChanged"/>, so that the grid shows its properties.
    /// </summary>
    public ObjectDescription? ObjectDescription
    {
        get => _objectDescription;
        set
        {
            if (ReferenceEquals(_objectDescription, value))
            {
                return;
            }

            _objectDescription = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ObjectDescription)));
        }
    }

    /// <inheritdoc />
    public PropertyGridEditorResolver PropertyGridEditorResolver { get; }
}
