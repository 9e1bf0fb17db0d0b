using System.ComponentModel;
using Eldeza.AsyncEx;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;

/// <summary>
/// Holds the selected joint elements selection profile and what it gives the routing: the filter of the
/// products it allows and their priority by its rules. Routing without a profile allows every product,
/// all of equal priority.
/// </summary>
public sealed class JointElementsSelectionProfilesViewModel : IJointElementsSelectionProfilesViewModel
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly Action _onSelectedProfileChanged;
    private readonly JointElementsSelectionProfileDescription _withoutProfile;

    private JointElementsSelectionProfileDescription _selectedProfile;

    /// <param name="onSelectedProfileChanged">Called after each change of the selected profile, once the
    /// filter and the priority are those of the new profile.</param>
    public JointElementsSelectionProfilesViewModel(
        IConcurrentRepositoryCommandsClient commandsClient,
        JointElementsSelectionProfilesData profilesData,
        Action onSelectedProfileChanged)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(profilesData);
        Guard.ThrowIf.Argument.IsNull(onSelectedProfileChanged);

        _commandsClient = commandsClient;
        _onSelectedProfileChanged = onSelectedProfileChanged;
        _withoutProfile = new JointElementsSelectionProfileDescription(ProductId.Empty, Resources.Strings.WithoutJointElementsSelectionProfile);
        var profiles = new List<JointElementsSelectionProfileDescription>(profilesData.Profiles.Count + 1) { _withoutProfile };
        foreach (var profile in profilesData.Profiles)
        {
            profiles.Add(profile);
        }

        Profiles = profiles;
        _selectedProfile = _withoutProfile;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public IReadOnlyList<JointElementsSelectionProfileDescription> Profiles { get; }

    public JointElementsSelectionProfileDescription SelectedProfile
    {
        get => _selectedProfile;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            if (_selectedProfile.Equals(value))
            {
                return;
            }

            _selectedProfile = value;
            UpdateProfileProducts();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile)));
            _onSelectedProfileChanged();
        }
    }

    /// <summary>
    /// The products the selected profile allows; every product without a profile.
    /// </summary>
    public RoutedProductFilter ProductFilter { get; private set; } = RoutedProductFilter.AnyProductAllowed;

    public JointElementProductsByProfileRulePriorityComparer ProductsByPriorityComparer { get; private set; } =
        JointElementProductsByProfileRulePriorityComparer.AllProductsEqual;

    public void SetSelectedProfileOrDefault(ProductId? profileId)
    {
        SelectedProfile = Profiles.FirstOrDefault(profile => profileId.HasValue && profile.Id.Equals(profileId.Value)) ?? _withoutProfile;
    }

    private void UpdateProfileProducts()
    {
        // A profile whose matching products cannot be read is routed like no profile.
        if (_selectedProfile.Id.Equals(ProductId.Empty) || !TryGetProfileMatches(_selectedProfile.Id, out var productMatches))
        {
            ProductFilter = RoutedProductFilter.AnyProductAllowed;
            ProductsByPriorityComparer = JointElementProductsByProfileRulePriorityComparer.AllProductsEqual;
            return;
        }

        ProductFilter = RoutedProductFilter.AnyProductAllowed.AddSelectionProfileFiltering(productMatches);
        ProductsByPriorityComparer = new JointElementProductsByProfileRulePriorityComparer(productMatches);
    }

    private bool TryGetProfileMatches(ProductId profileId, out ConstantDictionary<ProductId, JointElementsProfileMatch> productMatches)
    {
        var commandResult = _commandsClient
            .ExecuteCommandAsync(new GetJointElementsSelectionProfileMatchingProductsCommand(profileId))
            .WaitAndUnwrapException();
        return commandResult.TryGetFallibleCommandOutput(out _, out productMatches);
    }
}
