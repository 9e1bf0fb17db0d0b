/*
 * Describes a parametric linear segment to be built: its name, the parametric graphic product, the
 * connection point product, and the begin and end connection point parameters. The constructor
 * rejects an empty name, null products, uninitialized parameter structs, a graphic product without
 * a parametric graphic family and a product that is not a connection point product. The two
 * connection point names default to the segment entry and exit resource strings and can be
 * replaced through init.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.SpaceModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

using Products = Eldeza.ModelsRepository.Products;
using BasicData = Eldeza.ModelsRepository.BasicData;
namespace Eldeza.Api.Repository;

public sealed class ApiParametricLinearSegmentDefinition
{
    /// <summary>
    /// Read from the resource strings when the object is created; an init assignment in an object
    /// initializer runs after the constructor and overwrites them.
    /// </summary>
    readonly string _beginConnectionPointName = Eldeza.ModelsRepository.BasicData.Resources.Strings.SegmentEntryConnectionPoint;
    readonly string _endConnectionPointName = Eldeza.ModelsRepository.BasicData.Resources.Strings.SegmentExitConnectionPoint;

    public ApiParametricLinearSegmentDefinition(string name,
                                                Products.IProduct parametricGraphicProduct,
                                                Products.IProduct connectionPointProduct,
                                                ConnectionPointParameters beginConnectionPoint,
                                                ConnectionPointParameters endConnectionPoint)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(parametricGraphicProduct, nameof(parametricGraphicProduct));
        Guard.ThrowIf.Argument.IsNull(connectionPointProduct, nameof(connectionPointProduct));
        // The parameters are structs and can't be null, so their IsInitialized flag is checked
        // instead, which catches a default value.
        Guard.ThrowIf.Argument.IsStructNotInitialized(beginConnectionPoint.IsInitialized, nameof(beginConnectionPoint));
        Guard.ThrowIf.Argument.IsStructNotInitialized(endConnectionPoint.IsInitialized, nameof(endConnectionPoint));
        Guard.ThrowIf.Precondition.Failed(parametricGraphicProduct.ContainsPredefinedFamilies<IParametricGraphic>(), "Product is not a parametric graphic");
        connectionPointProduct.ThrowIfNotConnectionPointProduct();

        Name = name;
        ParametricGraphicProduct = parametricGraphicProduct;
        ConnectionPointProduct = connectionPointProduct;
        BeginConnectionPoint = beginConnectionPoint;
        EndConnectionPoint = endConnectionPoint;
    }

    public string Name { get; }
    public Products.IProduct ParametricGraphicProduct { get; }
    public Products.IProduct ConnectionPointProduct { get; }
    public ConnectionPointParameters BeginConnectionPoint { get; }
    public ConnectionPointParameters EndConnectionPoint { get; }
    public string BeginConnectionPointName
    {
        get => _beginConnectionPointName;
        init
        {
            // An initializer can't set an empty name, so both names stay non-null and non-empty
            // after construction.
            Guard.ThrowIf.Argument.IsNullOrEmpty(value, nameof(value));
            _beginConnectionPointName = value;
        }
    }
    public string EndConnectionPointName
    {
        get => _endConnectionPointName;
        init
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(value, nameof(value));
            _endConnectionPointName = value;
        }
    }
}
