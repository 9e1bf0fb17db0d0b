/*
 * Defines the graphic symbol family with six descriptions: a symbol path, a resize flag, a resize
 * mode, an InstanceId for a hidden object, a transformation matrix and a name. The Transformation
 * description repeats the key, label and third argument of the duct bend family's one.
 */
#nullable disable
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("bddfe73d-6fda-4ea5-bd62-ccb151f293a4")]
public sealed class ElementGraphicSymbolDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<GraphicSymbolPath> GraphicSymbol { get; } = new ExchangePropertyDescription<GraphicSymbolPath>("GraphicSymbol", "Graphic symbol", "Graphic symbol", "");

    public IExchangePropertyDescription<bool> ResizeToFit { get; } = new ExchangePropertyDescription<bool>("ResizeToFit", "Resize to fit", "Graphic symbol", "");

    public IExchangePropertyDescription<GraphicSymbolResizeMode> ResizeMode { get; } = new ExchangePropertyDescription<GraphicSymbolResizeMode>("ResizeMode", "Resize mode", "Graphic symbol", "");

    /// <summary>
    /// Keyed HiddenModelObject, with its own third argument, Hidden object, separate from the
    /// Graphic symbol entries above.
    /// </summary>
    public IExchangePropertyDescription<InstanceId> HiddenModelObject { get; } = new ExchangePropertyDescription<InstanceId>("HiddenModelObject", "Hidden object", "Hidden object", "");

    public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } = new ExchangePropertyDescription<TransformationMatrix>("Transformation", "Coordinates and orientation", "Graphic element", "");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name", "");

    public ElementGraphicSymbolDefinition()
    {
        // Runs after all six property initializers, so Initialize finds every description
        // assigned.
        this.Initialize();
    }

    protected override string FamilyName { get; } = "Graphic symbol";
}
