using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.CommandHandlers.Resources;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Geometry;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Ventilation.CommandHandlers;

/// <summary>
/// Holds a connection point together with the graphic model of the same instance, so its position
/// can be read through that model's transformation.
/// </summary>
internal sealed class EquipmentConnection
{
    /// <summary>
    /// Recomputed on every read from the graphic model, so it follows any change to the model's
    /// transformation.
    /// </summary>
    public TransformationMatrix Matrix => GraphicModel.Transformation;

    public ISpaceConnectionPoint Connection
    {
        get;
    }

    public ISpaceGraphicModel GraphicModel
    {
        get;
    }

    public EquipmentConnection( ISpaceConnectionPoint connection,
                                ISpaceGraphicModel graphicModel )
    {
        Guard.ThrowIf.Argument.IsNull( connection, nameof( connection ) );
        Guard.ThrowIf.Argument.IsNull( graphicModel, nameof( graphicModel ) );

        Connection = connection;
        GraphicModel = graphicModel;
    }

    /// <summary>
    /// The two points face each other on one axis: opposite directions, each on the other's axis.
    /// </summary>
    public bool IsCoaxialAndReversed( EquipmentConnection other )
    {
        Guard.ThrowIf.Argument.IsNull( other, nameof( other ) );

        var direction = Matrix.ZAxis;
        var otherPosition = other.Matrix.Translation;
        return direction.IsCodirectional( -other.Matrix.ZAxis, 1e-5 )
            && otherPosition.NearestPointAtLine( Matrix.Translation, direction ).Equals( otherPosition, Meter.Epsilon );
    }

    /// <summary>
    /// Gets data for space connection point instance.
    /// </summary>
    /// <param name="connectionId">Space connection point instance id.</param>
    /// <param name="access">Repository write access.</param>
    /// <param name="equipmentConnection">Equipment connection to get info for concrete connection point.</param>
    /// <param name="result">Success or error.</param>
    /// <returns>True when connection point has got all info or false in other case.</returns>
    internal static bool TryCreateById( ProductInstanceId connectionId,
                                        RepositoryWriteAccess access,
[MaybeNullWhen( false )] out EquipmentConnection equipmentConnection,
                                        out IFallibleCommandOutput<EmptyOutput> result )
    {
        // Set to null up front so that every failure path leaves the out value null, as
        // MaybeNullWhen(false) promises.
        equipmentConnection = null;

        // A missing instance and an instance without a graphic model give the same error; a
        // missing connection point gets a separate message below.
        if( !access.TryGetProductInstance( connectionId, out var connectionInstance ) ||
            !connectionInstance.TryGetPredefinedFamily<ISpaceGraphicModel>( out var connectionGraphicModel ) )
        {
            result = FallibleCommandOutput.Fail( Strings.CantGetProductInstanceWithConnection );
            return false;
        }

        if( !connectionInstance.TryGetPredefinedFamily<ISpaceConnectionPoint>( out var connectionPoint ) )
        {
            result = FallibleCommandOutput.Fail( Strings.SelectedInstancesWithoutConnectionPoint );
            return false;
        }

        // Stores facades rather than the raw families, so later reads go through the facade view.
        var connectionFacade = connectionPoint.Facade();
        var graphicModelFacade = connectionGraphicModel.Facade();

        equipmentConnection = new EquipmentConnection( connectionFacade,
                                                       graphicModelFacade );

        result = FallibleCommandOutput.Success();
        return true;
    }
}
