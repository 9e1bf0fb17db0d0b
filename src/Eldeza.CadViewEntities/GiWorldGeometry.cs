namespace Eldeza.CadViewEntities;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Provides functionality for working with the geometry of a CAD object world graphic.
/// </summary>
internal sealed class GiWorldGeometry : GiGeometry, IGiWorldGeometry
{
   #region Constructor

   /// <summary>
   /// Initializes an instance of the <see cref="GiWorldGeometry"/> type by using
   /// the specifiedCAD object graphic geometry and the scale.
   /// </summary>
   /// <param name="geometry">A CAD object graphic geometry.</param>
   /// <param name="scale">The scale (unit system) for geometry.</param>
   internal GiWorldGeometry(Prisarix.CadInterop.Objects.Primitives.IGiGeometry geometry, PositiveScalar scale)
      : base(geometry, scale)
   {
      // Runs after the base constructor has already received the geometry; it reports the argument
      // by name.
      Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
   }

   #endregion 

   #region IGiGeometry realization

   /// <summary>
   /// Explicit mapping sends calls made through IGiGeometry to the scaled PushModelTransform of the
   /// base class.
   /// </summary>
   void IGiGeometry.PushModelTransform(in TransformationMatrixStruct matrix) => PushModelTransform(in matrix);
 
   #endregion
}
