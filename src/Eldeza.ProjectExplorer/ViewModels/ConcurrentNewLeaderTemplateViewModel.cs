/*
 * Holds the editable settings of a new leader template, a product name and a leader type, together
 * with every LeaderType value for the view to choose from, and raises PropertyChanged whenever
 * either setting is assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using IReadOnlyList = System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.BasicData.LeaderType>;

namespace Eldeza.ProjectExplorer.ViewModels;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentNewLeaderTemplateViewModel : IConcurrentNewLeaderTemplateViewModel
{
    private const LeaderType DefaultLeaderType = LeaderType.Simple;

    /// <summary>
    /// Computed once and shared by all instances; Enum.GetValues returns the members ordered by
    /// their underlying value.
    /// </summary>
    private static readonly IReadOnlyList LeaderTypeEnumValues = Enum.GetValues<LeaderType>();

    private string _templateProductName = string.Empty;
    /// <summary>
    /// Starts at default(LeaderType), the enum's zero value.
    /// </summary>
    private LeaderType _leaderType;

    public ConcurrentNewLeaderTemplateViewModel()
    {
    }

    public IReadOnlyList<LeaderType> LeaderTypes => LeaderTypeEnumValues;

    public string TemplateProductName
    {
        get => _templateProductName;
        set
        {
            // Null is rejected, so the name is never null; an empty string is allowed and is the
            // initial value.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            _templateProductName = value;
            OnPropertyChanged();
        }
    }

    public LeaderType LeaderType
    {
        get => _leaderType;
        set
        {
            // There is no equality check, so assigning the current value raises PropertyChanged
            // again.
            _leaderType = value;
            OnPropertyChanged();
        }
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new(propertyName));
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}
