namespace Eldeza.CadViewEntities;

using System;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Provides functionality for working with obtaining grip points.
/// </summary>
/// <typeparam name="T">The type of grip data.</typeparam>
public readonly struct GripOffsetsProvider<T> 
   where T : ICustomGripData
{
   /// <summary>
   /// Offsets are in world coordinates; GetOffsets pairs them with a world-to-model transform.
   /// </summary>
   private readonly GripOffsetsCollection<T> _gripOffsetsInWorldCoordinateSystem;

   #region Construction

   /// <summary>
   /// Gets the empty offset collection.
   /// </summary>
   public static GripOffsetsProvider<T> Empty => new GripOffsetsProvider<T>(GripOffsetsCollection<T>.Empty);

   /// <summary>
   /// Initializes an instance of the <see cref="GripOffsetsProvider{T}"/> type.
   /// </summary>
   /// <param name="gripOffsetsInWorldCoordinateSystem">The grip offset collection in WCS that are positioned
   /// relative to global position of a current <see cref="CADObject"/> object.</param>
   public GripOffsetsProvider(GripOffsetsCollection<T> gripOffsetsInWorldCoordinateSystem)
   {
      _gripOffsetsInWorldCoordinateSystem = gripOffsetsInWorldCoordinateSystem;
   }

   #endregion

   /// <summary>
   /// Selects grip offsets by data type.
   /// </summary>
   /// <typeparam name="TCustomGripData">The type of grip data.</typeparam>
   public GripOffsetsProvider< TCustomGripData> Select<TCustomGripData>() 
      where TCustomGripData: T
   {
      return new GripOffsetsProvider<TCustomGripData>(_gripOffsetsInWorldCoordinateSystem.Select<TCustomGripData>());
   } 

   /// <summary>
   /// Checks grip rpack on empty.
   /// </summary>
   public bool IsEmpty() => _gripOffsetsInWorldCoordinateSystem.IsEmpty();

   public bool Any(Func<T, bool> predicate)
   {
      Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

      return _gripOffsetsInWorldCoordinateSystem.Any(predicate);
   }

   /// <summary>
   /// The collection and the matrix are passed by reference to avoid copying the struct; the
   /// transform is applied by the returned type.
   /// </summary>
   public InstanceGripsOffsetsWithTransformation<T> GetOffsets(in TransformationMatrixStruct worldToModelTransformation)
      => new(in _gripOffsetsInWorldCoordinateSystem, in worldToModelTransformation);
}
