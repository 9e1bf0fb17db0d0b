using System;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.GraphicSymbolDataCreating;

/// <summary>
/// Makes the graphic data of one kind of graphic symbol.
/// </summary>
internal interface IGraphicSymbolDataCreator
{
    /// <summary>The graphic symbol facade type this creator handles.</summary>
    Type FamilyInterfaceType { get; }

    IDataCacheEntry<IGraphicSymbolData> Create(IDataCacheEntry<IBoundProductInstanceData> boundInstanceEntry,
        IGraphicSymbol graphicSymbol,
        IDataCacheEntry<IProductInstanceData> productInstanceData);
}
