namespace Eldeza.CadViewEntities;

using Prisarix.CadInterop.Objects.Primitives;
   
/// <summary>
/// Provides functionality for working with traits of grips data of a CAD graphic symbol.
/// </summary>
public sealed class GraphicSymbolGripDataTraits : IGripDataTraits
{
   #region Constructor

   /// <summary>
   /// Prevent an external instance from being created.
   /// </summary>
   private GraphicSymbolGripDataTraits()
   {
   }

   /// <summary>
   /// Provides access to the instance of the <see cref="GraphicSymbolGripDataTraits"/> type.
   /// </summary>
   public static readonly GraphicSymbolGripDataTraits Instance = new GraphicSymbolGripDataTraits();

   #endregion

   #region Public properties

   /// <summary>
   /// Gets the grips edge color.
   /// </summary>
   public Color EdgeColor => GraphicSymbolEdgeColor;

   /// <summary>
   /// Gets the grips shell color.
   /// </summary>
   public Color ShellColor => GraphicSymbolShellColor;

   /// <summary>
   /// Gets the grip line weight attribute.
   /// </summary>
   public LineWeight LineWeight => GraphicSymbolLineWeight;
	
   #endregion

   #region Private

   /// <summary>
   /// Fixed traits shared through Instance: grey edges, orange shell, and a fixed line weight given
   /// by value rather than inherited.
   /// </summary>
   private static readonly Color GraphicSymbolEdgeColor = new Color(125, 125, 125, ColorMode.ByColor);
   private static readonly Color GraphicSymbolShellColor = new Color(255, 200, 0, ColorMode.ByColor);
   private static readonly LineWeight GraphicSymbolLineWeight = new LineWeight(LineWeightValue.Thin050, LineWeightMode.Specified);

   #endregion
}
