using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// Gives the state of a view with leaders placed by a leader template, if the view is known.
/// </summary>
internal delegate bool StateOfViewWithLeadersByTemplateProvider(ViewId viewId,
    [NotNullWhen(true)] out StateOfViewWithLeadersByTemplate? stateOfViewWithLeadersByTemplate);
