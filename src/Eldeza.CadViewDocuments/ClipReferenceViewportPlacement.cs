using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Pairs the <see cref="T:Eldeza.CadViewEntities.GraphicDetailLevels.ClipReferenceViewport" /> of one placement with the view
/// whose content that viewport covers.
/// </summary>
/// <param name="Viewport">The clip-reference viewport of this placement, keyed by the target viewport id and the
/// clip-reference path.</param>
/// <param name="SourceViewId">The view referenced at this path.</param>
internal readonly record struct ClipReferenceViewportPlacement(ClipReferenceViewport Viewport, ViewId SourceViewId);
