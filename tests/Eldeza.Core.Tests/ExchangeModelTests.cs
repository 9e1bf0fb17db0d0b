/*
 * Builds exchange models through the builder factory, checks the build's result state, and
 * round-trips a built model through the serializer and deserializer on a MemoryStream before
 * comparing what is read back. One test shows that two meshes differing only in colour give two
 * graphic products, each keyed by its own colour. Another shows that a common family value comes
 * back together with its family description. The last builds three models, each with one defect,
 * and expects every build to come back failed. Mm and Position turn plain millimetre and metre
 * numbers into the Length and Position3D value objects.
 */
using System;
using System.IO;
using System.Linq;
using Eldeza.Api.Common.Families;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Graphic;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Model.PredefinedFamilies;
using Eldeza.Api.Model.Serialization;
using Eldeza.CommonValueObjects;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The exchange model (Eldeza.Api.Model): a program builds a model through <see cref="ExchangeModelBuilderFactory" />,
/// the build validates it, and the serializer writes it and reads it back; an invalid model is
/// refused by the build.
/// </summary>
public sealed class ExchangeModelTests
{
    private static readonly Color Blue = Color.FromSRgb(0, 0, 255, 255);
    private static readonly Color Red = Color.FromSRgb(255, 0, 0, 255);

    /// <summary>
    /// Converts millimetres to metres and wraps the result through Length.CreateOrThrow, so
    /// Mm(2500) is a 2.5 m length and Mm(400) a 0.4 m side.
    /// </summary>
    private static Length Mm(double value) => Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(value));

    [Fact]
    public void A_model_built_and_validated_is_written_and_read_back()
    {
        var projectId = Guid.NewGuid();
        var builder = ExchangeModelBuilderFactory.Create(projectId);
        var system = builder.NewSystem("Supply 1", Blue);
        var duct = builder.NewLinearProduct(Mm(2500), LinearProfile.Rectangle(Mm(400), Mm(200)));
        var segment = builder.NewProduct();
        var instance = segment.NewProductInstance(duct);
        instance.System = system;
        var vertices = new[] { Position(0, 0), Position(1, 0), Position(0, 1) };
        // A single triangle (indices 0, 1, 2 into the three vertices) is added to the segment as
        // an instance, so the segment ends with two product instances: the duct from the line
        // above and this graphic.
        builder.GraphicsBuilder.AddGraphicToProductAsInstance(segment, new MeshGraphic(vertices, new[] { 0, 1, 2 }, Blue));

        var result = builder.Build();

        Assert.Equal(OperationResultState.Success, result.ResultState);
        using var stream = new MemoryStream();
        ExchangeModelSerializerFactory.CreateSerializer().Serialize(result.Value, stream);
        // Rewinds the stream so the deserializer reads from the start rather than from where the
        // writer stopped.
        stream.Position = 0;
        var read = ExchangeModelSerializerFactory.CreateDeserializer().Deserialize(stream);

        Assert.Equal(projectId, read.ProjectId);
        Assert.Equal(result.Value.Products.Count, read.Products.Count);
        var readDuct = Assert.Single(read.Products.OfType<IReadOnlyExchangeLinearProduct>());
        Assert.Equal(Mm(2500), readDuct.Length);
        Assert.Equal(Mm(200), readDuct.Profile.SizeY);
        // Single picks out the segment as the one product holding exactly two instances, the duct
        // and the graphic added before the build.
        var readSegment = read.Products.Single(product => product.ProductInstances.Count == 2);
        var readInstance = readSegment.ProductInstances.Single(i => i.Product is IReadOnlyExchangeLinearProduct);
        Assert.Equal("Supply 1", readInstance.System.SystemName);
        // The graphic is whichever instance's product is not linear, and its properties must carry
        // the mesh value.
        var graphic = readSegment.ProductInstances.Single(i => i.Product is not IReadOnlyExchangeLinearProduct).Product;
        Assert.True(graphic.Properties.HasValue(EldezaFamilies.StaticGraphicCompressible.Mesh));
    }

    [Fact]
    public void Graphic_products_of_one_mesh_in_two_colours_each_keep_their_own_colour()
    {
        var builder = ExchangeModelBuilderFactory.Create(Guid.NewGuid());
        var vertices = new[] { Position(0, 0), Position(1, 0), Position(0, 1) };
        // Both calls pass the same vertices and indices and differ only in colour.
        var blue = builder.GraphicsBuilder.GetOrCreateGraphicProduct(new MeshGraphic(vertices, new[] { 0, 1, 2 }, Blue));
        var red = builder.GraphicsBuilder.GetOrCreateGraphicProduct(new MeshGraphic(vertices, new[] { 0, 1, 2 }, Red));

        // Distinct objects show that colour takes part in the lookup, so the red mesh does not
        // reuse the blue product.
        Assert.NotSame(blue, red);
        Assert.Equal(Blue, blue.KeyProperties.GetValue(EldezaFamilies.StaticGraphicCompressible.Color));
        Assert.Equal(Red, red.KeyProperties.GetValue(EldezaFamilies.StaticGraphicCompressible.Color));
        Assert.Equal(OperationResultState.Success, builder.Build().ResultState);
    }

    [Fact]
    public void A_common_family_value_set_on_a_product_is_written_and_read_back_with_its_family()
    {
        var duct = CommonFamilies.КаталогВоздуховод;
        var builder = ExchangeModelBuilderFactory.Create(Guid.NewGuid());
        // Sets 300 mm on a plain product under a property of a common family rather than a
        // predefined one.
        builder.NewProduct().Properties.SetValue(duct.ТолщинаСтенкиВоздуховода, Mm(300));

        var model = builder.Build().ValueOrThrow();
        using var stream = new MemoryStream();
        ExchangeModelSerializerFactory.CreateSerializer().Serialize(model, stream);
        stream.Position = 0;
        var read = ExchangeModelSerializerFactory.CreateDeserializer().Deserialize(stream);

        var product = Assert.Single(read.Products.OfType<IReadOnlyNewExchangeProduct>());
        // Exactly one stored value must belong to the family, matched through its key's family id.
        var value = Assert.Single(product.Properties.Values, pair => pair.Key.FamilyId.Equals(duct.Id));
        Assert.Equal(Mm(300), value.Value.Value);
        // The read product also lists the family among its descriptions, so the value comes back
        // with its family.
        Assert.Contains(product.FamilyDescriptions, family => family.Id.Equals(duct.Id));
    }

    [Fact]
    public void A_model_whose_products_cannot_be_told_apart_or_measured_is_refused()
    {
        // Each of the three builders gets one defect and is built on its own.
        var zeroLength = ExchangeModelBuilderFactory.Create(Guid.NewGuid());
        // Length.Default is passed as the duct's length.
        zeroLength.NewLinearProduct(Length.Default, LinearProfile.Circle(Mm(160)));
        AssertRefused(zeroLength.Build());

        var sameKeys = ExchangeModelBuilderFactory.Create(Guid.NewGuid());
        sameKeys.NewSystem("Supply 1", Blue);
        // A second system with the same name and colour as the first.
        sameKeys.NewSystem("Supply 1", Blue);
        AssertRefused(sameKeys.Build());

        var foreignProduct = ExchangeModelBuilderFactory.Create(Guid.NewGuid());
        // The instance points at a product made by a different builder, one that is never built.
        foreignProduct.NewProduct().NewProductInstance(ExchangeModelBuilderFactory.Create(Guid.NewGuid()).NewProduct());
        AssertRefused(foreignProduct.Build());
    }

    /// <summary>
    /// A refused build reports Failed, carries a null Value and lists at least one error.
    /// </summary>
    private static void AssertRefused(OperationResult<IReadOnlyExchangeModel> result)
    {
        Assert.Equal(OperationResultState.Failed, result.ResultState);
        Assert.Null(result.Value);
        Assert.NotEmpty(result.Errors);
    }

    /// <summary>
    /// Builds a point in the z = 0 plane from metre values.
    /// </summary>
    private static Position3D Position(double x, double y)
        => new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(0));
}
