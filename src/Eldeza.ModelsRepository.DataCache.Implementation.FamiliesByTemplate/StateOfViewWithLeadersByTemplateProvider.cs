using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// Gives the template leader references and instances of a view with leaders by leader template, if the view is known.
/// </summary>
internal delegate bool StateOfViewWithLeadersByTemplateProvider(ViewId viewId,
    [MaybeNullWhen(false)] out StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate);
