using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace;
using Prisarix.Guard;
using System.Linq.Expressions;

namespace Eldeza.Api.Repository;

/// <summary>
/// Product instances of the connection points a linear segment consists of.
/// </summary>
internal static class SegmentConnectionPoints
{
    /// <summary>
    /// Adds a named product instance of an entry connection point into the given product of the segment
    /// and sets its transformation to the matrix of the entry parameters.
    /// </summary>
    /// <param name="segment">A product of a segment comprising an actual instance
    /// of <see cref="ISpaceGraphicModel"/> and an actual instance of <see cref="ILinearVolume"/>.</param>
    /// <param name="connectionPointProduct">A product having a predefined family
    /// of <see cref="ISpaceConnectionPoint"/>, its product instance is to add.</param>
    /// <param name="entry">Parameters of the entry connection point at the segment. Its family members
    /// are applied to the added product instance.</param>
    /// <param name="name">Name of the added product instance, it must comply with the
    /// <see cref="IProductName"/> constraints.</param>
    public static void AddEntry(IProduct segment,
                                IProduct connectionPointProduct,
                                ConnectionPointParameters entry,
                                string name)
    {
        Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
        Guard.ThrowIf.Argument.IsNull(connectionPointProduct, nameof(connectionPointProduct));
        // Parameters left at their default struct value are rejected so that zero sizes and an
        // empty matrix are never written.
        Guard.ThrowIf.Argument.IsStructNotInitialized(entry.IsInitialized, nameof(entry));
        Guard.ThrowIf.Argument.IsNullOrEmpty(name, nameof(name));

        // The entry is placed directly from its own matrix, unlike the exit.
        AddUnplaced(segment, connectionPointProduct, entry, name)
            .GetPredefinedFamilyOrThrow<ISpaceGraphicModel>()
            .EditableFacade()
            .SetProperty(graphicModel => graphicModel.Transformation, entry.Matrix);
    }

    /// <summary>
    /// Adds a named product instance of an exit connection point into the given product of the segment
    /// and sets its transformation from the linear volume of the segment.
    /// </summary>
    /// <param name="segment">A product of a segment comprising an actual instance
    /// of <see cref="ISpaceGraphicModel"/> and an actual instance of <see cref="ILinearVolume"/>.</param>
    /// <param name="connectionPointProduct">A product having a predefined family
    /// of <see cref="ISpaceConnectionPoint"/>, its product instance is to add.</param>
    /// <param name="exit">Parameters of the exit connection point at the segment. Its matrix isn't used,
    /// a transformation of the added product instance is calculated from the linear volume.</param>
    /// <param name="name">Name of the added product instance, it must comply with the
    /// <see cref="IProductName"/> constraints.</param>
    /// <param name="endSidesExchanged"><c>true</c> if the end sides of the linear volume are exchanged.</param>
    public static void AddExit(IProduct segment,
                               IProduct connectionPointProduct,
                               ConnectionPointParameters exit,
                               string name,
                               bool endSidesExchanged)
    {
        Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
        Guard.ThrowIf.Argument.IsNull(connectionPointProduct, nameof(connectionPointProduct));
        Guard.ThrowIf.Argument.IsStructNotInitialized(exit.IsInitialized, nameof(exit));
        Guard.ThrowIf.Argument.IsNullOrEmpty(name, nameof(name));

        var pointInstance = AddUnplaced(segment, connectionPointProduct, exit, name);
        // The exit matrix is ignored; the transformation is taken from the segment's linear
        // volume, so the segment must already have that family set up.
        pointInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>()
                     .SetTransformationFromVolume(segment.GetPredefinedFamilyOrThrow<ILinearVolume>(),
                                                  endSidesExchanged);
    }

    /// <summary>
    /// Makes the placement of the given product instance of a connection point equal to the given connection
    /// point parameters — by setting the transformation of its product instance of <see cref="ISpaceGraphicModel"/>.
    /// </summary>
    /// <param name="pointInstance">A product instance of a connection point.</param>
    /// <param name="entry">The placement to set; its matrix is copied to the transformation property.</param>
    public static void UpdateEntryPlacement(IProductInstance pointInstance, ConnectionPointParameters entry)
    {
        Guard.ThrowIf.Argument.IsNull(pointInstance, nameof(pointInstance));
        Guard.ThrowIf.Argument.IsStructNotInitialized(entry.IsInitialized, nameof(entry));

        var graphicModel = pointInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
        // Неизменённое значение не записывается.
        if (graphicModel.Facade().Transformation.Equals(entry.Matrix))
            return;

        graphicModel.EditableFacade().SetProperty(model => model.Transformation, entry.Matrix);
    }

    /// <summary>
    /// Copies the profile, both section dimensions and the alignment slot count of the given connection point
    /// parameters onto a product instance of <see cref="ISpaceConnectionPoint"/>; only differing values are written.
    /// </summary>
    public static void UpdateSection(IProductInstance pointInstance, ConnectionPointParameters point)
    {
        Guard.ThrowIf.Argument.IsNull(pointInstance, nameof(pointInstance));
        Guard.ThrowIf.Argument.IsStructNotInitialized(point.IsInitialized, nameof(point));

        var facade = pointInstance.GetPredefinedFamilyOrThrow<ISpaceConnectionPoint>();
        var facadeView = facade.Facade();
        var port = facade.EditableFacade();

        // Each property is compared and written on its own, so a call with identical parameters
        // writes nothing.
        if (facadeView.Profile != point.Profile)
            port.SetProperty(p => p.Profile, point.Profile);
        if (!facadeView.Width.Equals(point.Width))
            port.SetProperty(p => p.Width, point.Width);
        if (!facadeView.Height.Equals(point.Height))
            port.SetProperty(p => p.Height, point.Height);
        if (facadeView.AlignmentSlotCount != point.AlignmentSlotCount)
            port.SetProperty(p => p.AlignmentSlotCount, point.AlignmentSlotCount);
    }

    private static IProductInstance AddUnplaced(IProduct segment,
                                                IProduct connectionPointProduct,
                                                ConnectionPointParameters point,
                                                string name)
    {
        // The instance is named where its product lets it; this version's product name is always locked, so the
        // instance keeps its product's name (the entry and the exit are told apart by position).
        var pointInstance = segment.NewProductInstance(connectionPointProduct);
        pointInstance.GetPredefinedFamilyOrThrow<IProductName>()
                     .EditableFacade()
                     .TrySetProperty(productName => productName.Name, name, out _);
        // The section is written unconditionally, because a fresh instance has no values worth
        // comparing against.
        pointInstance.GetPredefinedFamilyOrThrow<ISpaceConnectionPoint>()
                     .EditableFacade()
                     .SetProperty(p => p.Profile, point.Profile)
                     .SetProperty(p => p.Width, point.Width)
                     .SetProperty(p => p.Height, point.Height)
                     .SetProperty(p => p.AlignmentSlotCount, point.AlignmentSlotCount);
        return pointInstance;
    }
}
