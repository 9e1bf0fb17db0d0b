using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// Gives the state of a view drawn by its current DWG view template, if the view is known.
/// </summary>
internal delegate bool ViewWithCurrentDwgTemplateStateProvider(ViewId viewId,
    [MaybeNullWhen(false)] out ViewWithCurrentDwgTemplateState viewWithCurrentDwgTemplateState);
