/*
 * Picks an instance's graphical layout by walking the template's matchers in order and asking the
 * injected instance filter whether the instance passes each matcher's filters. Every matching
 * matcher adds its layout name, but only the first matching layout id becomes the selection; with
 * no match the shared NotSelected result is returned.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ObjectWithEveryFamily.Filtering;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DwgViewTemplate.Matching;

/// <summary>
/// Selects an instance's layout by the template's matchers, through Eldeza.ObjectWithEveryFamily.Filtering's instance filter: a
/// matcher matches when it names a layout and the instance passes one of its instance filters.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGraphicalLayoutSelector : IConcurrentGraphicalLayoutSelector
{
    private readonly IConcurrentInstanceWithEveryFamilyFilter<PropertyFilterCondition, int> _instanceFilter;

    public ConcurrentGraphicalLayoutSelector(IConcurrentInstanceWithEveryFamilyFilter<PropertyFilterCondition, int> instanceFilter)
    {
        Guard.ThrowIf.Argument.IsNull(instanceFilter);

        _instanceFilter = instanceFilter;
    }

    /// <inheritdoc />
    public GraphicalLayoutSelectionResult SelectGraphicalLayout(IInstanceWithEveryFamily instance, uint? generatedId, ViewDesignTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(instance);
        Guard.ThrowIf.Argument.IsNull(template);

        ProductInstanceId? selectedLayoutId = null;
        var matchedLayoutNames = ConstantList.CreateBuilder<string>(0);
        foreach (var matcher in template.OrderedMatchers)
        {
            // A matcher without a layout id is skipped before the filter runs, so its filters are
            // never evaluated.
            if (matcher.GraphicalLayoutInstanceId is not { } layoutId ||
                !_instanceFilter.DoesMatchInstanceFilters(instance, matcher.OrderedInstanceFilters, generatedId))
            {
                continue;
            }

            // The ??= keeps the first match: if matcher B and then C match, B is selected and the
            // names are [B, C].
            selectedLayoutId ??= layoutId;
            matchedLayoutNames.Add(matcher.GraphicalLayoutInstanceName);
        }

        // Selected needs a non-empty name list, which holds because the id is only set right
        // before a name is added.
        return selectedLayoutId is { } selected
            ? GraphicalLayoutSelectionResult.Selected(selected, matchedLayoutNames.MoveToConstant())
            : GraphicalLayoutSelectionResult.NotSelected;
    }
}
