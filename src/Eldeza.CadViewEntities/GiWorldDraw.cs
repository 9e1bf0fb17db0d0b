namespace Eldeza.CadViewEntities;

using System;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

/// <summary>
/// Provides functionality for working with an CAD object graphic.
/// </summary>
internal sealed class GiWorldDraw : IGiWorldDraw
{
   /// <summary>
   /// Initializes an instance of the <see cref="GiWorldDraw"/> type by using
   /// the specified <see cref="IGiWorldDraw"/> and <see cref="IGiWorldGeometry"/>.
   /// </summary>
   /// <param name="worldDraw">The <see cref="IGiWorldDraw"/> instance to be used for functionality.</param>
   /// <param name="giWorldGeometry">The <see cref="IGiWorldGeometry"/> instance to be used for functionality.</param>
   internal GiWorldDraw(Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw worldDraw, IGiWorldGeometry giWorldGeometry, ILineTypeToObjectIdConverter lineTypeConverter)
   {
      // The converter is checked first, but all three arguments must be non-null before any field
      // is set.
      Guard.ThrowIf.Argument.IsNull(lineTypeConverter, nameof(lineTypeConverter));
      Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
      Guard.ThrowIf.Argument.IsNull(giWorldGeometry, nameof(giWorldGeometry));

      _worldDraw = worldDraw;
      _giWorldGeometry = giWorldGeometry;
      _lineTypeConverter = lineTypeConverter;
   }

   private readonly Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw _worldDraw;
   private readonly IGiWorldGeometry _giWorldGeometry;
   private readonly ILineTypeToObjectIdConverter _lineTypeConverter;
   private GiSubEntityTraits? _giSubEntityTraits;

   public IGiWorldGeometry Geometry() => _giWorldGeometry;

   /// <summary>
   /// Created lazily once and then reused, so every caller shares one traits wrapper around the
   /// host traits for this draw.
   /// </summary>
   public IGiSubEntityTraits SubEntityTraits() => _giSubEntityTraits ??= new GiSubEntityTraits(_worldDraw.SubEntityTraits(), _lineTypeConverter);

   public void DrawMText(IMText textCookie)
   {
      Guard.ThrowIf.Argument.IsNull(textCookie, nameof(textCookie));

      textCookie.WorldDraw(_worldDraw);
   }

   /// <summary>
   /// The service argument is not used; the host draw context resolves the record on its own.
   /// </summary>
   public bool TryDrawBlockTableRecord(OpenCadObjectService openCadObjectService, ObjectId blockTableRecordId) => _worldDraw.TryDrawBlockTableRecord(blockTableRecordId);

   /// <summary>
   /// Delegates to the parts manipulator, which draws the part straight into the wrapped host draw
   /// context.
   /// </summary>
   public void DrawParametricGraphic(EntityController entityController, Guid partId) => entityController.PartsManipulator.WorldDraw(_worldDraw, partId);
}
