/*
 * Backs the property-creation dialog. It exposes the editable type definitions taken once from the
 * provider, and the user's choice through SelectedType, which raises PropertyChanged for bindings.
 * FamilyViewModel reads SelectedType after the dialog closes and sends nothing when it is null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;

namespace Eldeza.CustomOption.Editor.ViewModels;

/// <inheritdoc />
[InstancePerRequest(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
public sealed class PropertyCreatorViewModel : IPropertyCreatorViewModel
{
    /// <summary>
    /// Null until the user picks a type.
    /// </summary>
    private ITypeDefinition? _selectedType;

    /// <inheritdoc />
    public PropertyCreatorViewModel(IConcurrentEditableTypeDefinitionProvider provider)
    {
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        
        // Read once at construction; the provider is not queried again afterwards.
        TypeDefinitions = provider.TypeDefinitions;
    }

    /// <inheritdoc />
    public IReadOnlyList<ITypeDefinition> TypeDefinitions { get; }

    /// <inheritdoc />
    public ITypeDefinition? SelectedType
    {
        get => _selectedType;
        set
        {
            _selectedType = value;
            OnPropertyChanged();
        }
    }

    #region INotifyPropertyChanged Members

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    #endregion

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
