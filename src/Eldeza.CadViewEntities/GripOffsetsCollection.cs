/*
 * A lazy, typed view over a CadGripOffsetsCollection. Enumeration unwraps each item's grip data
 * through CustomGripDataMediator, skips items that are not T, and converts each offset with the
 * factor 1/dwgScale. IsEmpty, Any, First and FirstOrDefaultOffset all run this filtered
 * enumeration. Select only re-types the view over the same source, so nothing is copied.
 */
namespace Eldeza.CadViewEntities;

using System;
using Eldeza.CadGeometryConverters;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Provides functionality for working with grip points offset collection.
/// </summary>
/// <typeparam name="T">The <see cref="ICustomGripData"/> type.</typeparam>
public readonly struct GripOffsetsCollection<T> 
   where T : ICustomGripData
{
   #region Construction

   /// <summary>
   /// Gets an empty offset collection.
   /// </summary>
   public static GripOffsetsCollection<T> Empty => default;

   /// <summary>
    /// Initializes an instance of the <see cref="GripOffsetsCollection{T}"/> type.
    /// </summary>
    /// <param name="cadGripOffsetsCollection">Grips offset collection of objects.</param>
    /// <param name="dwgScale">Offsets multiplier to convert the grips displacement vectors from CAD to <see cref="CADObject"/> units of measurement.</param>
   public GripOffsetsCollection(CadGripOffsetsCollection cadGripOffsetsCollection, double dwgScale)
   {
         // dwgScale is stored without checks and later used as the divisor in 1/_dwgScale, so zero
         // yields an infinite factor rather than an exception.
         _cadGripOffsets = cadGripOffsetsCollection;
         _dwgScale = dwgScale;
   }

   #endregion

   public bool IsEmpty()
   {
      // An empty source is answered without enumerating. A non-empty source can still hold no T
      // items, so the loop below decides that case.
      if (_cadGripOffsets.IsEmpty)
      {
         return true;
      }
      
      foreach ((T _, SpaceVector _) in this)
      {
         return false;
      }

      return true;
   }

   /// <summary>
   /// The source and scale are shared as is. Narrowing to TCustomGripData happens only when the new
   /// view is enumerated.
   /// </summary>
   public GripOffsetsCollection<TCustomGripData> Select<TCustomGripData>()
      where TCustomGripData : T
   {
      return new(_cadGripOffsets, _dwgScale);
   }

   /// <summary>
   /// foreach binds to this method by pattern, since the struct implements no enumerable interface.
   /// </summary>
   public Enumerator GetEnumerator() => new(_cadGripOffsets, _dwgScale);

   /// <summary>
   /// Returns SpaceVector.Zero when no item of type T exists, including on an empty source.
   /// </summary>
   public SpaceVector FirstOrDefaultOffset()
   {
      if (TryGetFirst(out _, out SpaceVector offset))
      {
         return offset;
      }

      return SpaceVector.Zero;
   }

   /// <summary>
   /// Throws like First when there is no matching item.
   /// </summary>
   public SpaceVector FirstOffset() => First().Offset;

   public bool Any(Func<T, bool> predicate)
   {
      Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

      foreach ((T gripData, SpaceVector _) in this)
      {
         if (predicate(gripData))
         {
            return true;
         }
      }

      return false;
   }

   public (T GripData, SpaceVector Offset) First()
   {
      // An empty source fails this precondition. A non-empty source without any T item passes it
      // and then throws InvalidOperationException below.
      Guard.ThrowIf.Precondition.Failed(_cadGripOffsets.HasElements, "Grip pack is empty");

      if (TryGetFirst(out T? gripData, out SpaceVector offset))
      {
         return (gripData, offset);
      }

      throw new InvalidOperationException("Grip pack is empty");
   }

   /// <summary>
   /// Stops at the first item that passes the type filter. A false result leaves gripData at its
   /// default value.
   /// </summary>
   private bool TryGetFirst([System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out T gripData, out SpaceVector offset)
   {
      foreach ((T gripDataInner, SpaceVector offsetInner) in this)
      {
         gripData = gripDataInner;
         offset = offsetInner;

         return true;
      }

      gripData = default!;
      offset =default;
      return false;
   }

   #region Private

   private readonly CadGripOffsetsCollection _cadGripOffsets;
   private readonly double _dwgScale;
      
   #endregion

   #region Nested types

   public struct Enumerator
   {
      private readonly double _dwgScale;
      private CadGripOffsetsCollection.Enumerator _enumerator;

      public Enumerator(CadGripOffsetsCollection cadGripOffsetsCollection, double dwgScale)
      {
         _dwgScale = dwgScale;
         _enumerator = cadGripOffsetsCollection.GetEnumerator();
         // Current holds the default tuple until the first successful MoveNext.
         Current = default;
      }
      
      public bool MoveNext()
      {
         while(_enumerator.MoveNext())
         {
            // Every source item's GripData must be a CustomGripDataMediator; otherwise the cast
            // throws InvalidCastException.
            ICustomGripData data =((CustomGripDataMediator)_enumerator.Current.GripData).CustomGripData;

            if (data is T value)
            {
               // Example: with dwgScale 1000, each offset is converted with the factor 0.001.
               Current = (value, _enumerator.Current.Offset.ToSpaceVector(1 / _dwgScale));
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Only MoveNext updates Current, and only when it returns true.
      /// </summary>
      public (T GripData, SpaceVector Offset) Current { get; private set; }
   }

   #endregion
}
