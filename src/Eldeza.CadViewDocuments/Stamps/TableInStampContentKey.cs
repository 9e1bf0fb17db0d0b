using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Collections.Generic;
using System.Text;

namespace Eldeza.CadViewDocuments.Stamps
{
   /// <summary>
   /// Identifies cached content by its data type and instance id, so two entries with the same id
   /// but different payload types stay distinct keys.
   /// </summary>
   internal readonly struct TableInStampContentKey : IEquatable<TableInStampContentKey>
   {
      private readonly Type _dataType;
      private readonly InstanceId _id;

      /// <summary>
      /// Parameter names match the property names so the struct reads like a positional record and
      /// deconstructs with the same names.
      /// </summary>
      public TableInStampContentKey(Type DataType, InstanceId Id)
      {
         _dataType = DataType;
         _id = Id;
      }

      /// <summary>
      /// Gets the content type that produced this key.
      /// </summary>
      public Type DataType
      {
         get => _dataType;
         init => _dataType = value;
      }

      /// <summary>
      /// Gets the identity of the cached content.
      /// </summary>
      public InstanceId Id
      {
         get => _id;
         init => _id = value;
      }

      /// <summary>
      /// Creates a key identifying the payload retained by a cache entry.
      /// </summary>
      /// <typeparam name="TContent">The retained data type.</typeparam>
      public static TableInStampContentKey Of<TContent>(
         IDataCacheEntry<TContent> entry)
         where TContent : class
      {
         // A null entry throws here rather than producing a key with a missing id.
         Guard.ThrowIf.Argument.IsNull(entry);

         return new TableInStampContentKey(
            typeof(TContent),
            entry.Id);
      }

      /// <inheritdoc />
      public override string ToString()
      {
         var builder = new StringBuilder();
         builder.Append(nameof(TableInStampContentKey));
         builder.Append(" { ");

         // PrintMembers always returns true, so a space always precedes the closing brace, giving
         // "TableInStampContentKey { DataType = ..., Id = ... }".
         if (PrintMembers(builder))
            builder.Append(' ');

         builder.Append('}');

         return builder.ToString();
      }

      private bool PrintMembers(StringBuilder builder)
      {
         builder.Append($"{nameof(DataType)} = ");
         builder.Append(DataType);

         builder.Append($", {nameof(Id)} = ");
         builder.Append(Id.ToString());

         return true;
      }

      /// <summary>
      /// Checks whether two <see cref="TableInStampContentKey" /> instances are different.
      /// </summary>
      /// <param name="left">The left-hand side <see cref="TableInStampContentKey" /> instance to compare.</param>
      /// <param name="right">The right-hand side <see cref="TableInStampContentKey" /> instance to compare.</param>
      /// <returns>True if left and right are different.</returns>
      public static bool operator !=(TableInStampContentKey left, TableInStampContentKey right)
      {
         return !(left == right);
      }

      /// <summary>
      /// Checks whether two <see cref="TableInStampContentKey" /> are the equal.
      /// </summary>
      /// <param name="left">The left-hand side <see cref="TableInStampContentKey" /> to compare.</param>
      /// <param name="right">The right-hand side <see cref="TableInStampContentKey" /> to compare.</param>
      /// <returns>True if left and right are equal.</returns>
      public static bool operator ==(TableInStampContentKey left, TableInStampContentKey right)
      {
         return left.Equals(right);
      }

      /// <inheritdoc/>
      public override int GetHashCode()
      {
         // Multiplying the type hash by a large odd constant before adding the id hash keeps the
         // two fields from cancelling when their hashes are equal; the multiplication wraps
         // silently on overflow in unchecked context.
         return EqualityComparer<Type>.Default.GetHashCode(_dataType) * -1521134295 + EqualityComparer<InstanceId>.Default.GetHashCode(_id);
      }

      /// <inheritdoc/>
      public override bool Equals(object? obj)
      {
         return obj is TableInStampContentKey key && Equals(key);
      }

      /// <inheritdoc cref="IEquatable{T}.Equals(T)"/>
      public bool Equals(TableInStampContentKey other)
      {
         // Both type and id must match; this must stay consistent with GetHashCode so keys behave
         // in hash sets.
         return EqualityComparer<Type>.Default.Equals(_dataType, other._dataType) && EqualityComparer<InstanceId>.Default.Equals(_id, other._id);
      }

      /// <summary>
      /// Deconstruction method for <see cref="TableInStampContentKey"/>.
      /// </summary>
      public void Deconstruct(out Type DataType, out InstanceId Id)
      {
         DataType = this.DataType;
         Id = this.Id;
      }
   }
}
