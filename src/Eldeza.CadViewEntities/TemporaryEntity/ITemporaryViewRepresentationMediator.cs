/*
 * Holds a temporary view representation and draws it using a database provider, a world-draw
 * context and a graphic controller.
 */
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform.CadObjectInheritors;

#pragma warning disable CS1591
namespace Eldeza.CadViewEntities.TemporaryEntity
{
    /// <summary>
    /// The out variance lets a mediator of a derived representation be used as one of its base
    /// type.
    /// </summary>
    public interface
        ITemporaryViewRepresentationMediator<out TRepresentation>
        where TRepresentation : class, ITemporaryViewRepresentation
    {
        TRepresentation ViewRepresentation { get; }

        void SubWorldDraw(
            IEntityDatabaseProvider databaseProvider,
            Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw,
            Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController);
    }
}
