/*
 * Packages one table's measurement input for one sheet behind a non-generic type, so queue code
 * can hold jobs for any source type. Of checks its inputs and builds the nested generic job, which
 * keeps the cutter, the request and the cache entry with the table data. Equality uses only the
 * sheet and the request, so a job rebuilt from the same inputs equals the old one. CutLayout reads
 * the cache entry on each call and passes the data to the cutter.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;

namespace Eldeza.CadViewDocuments.Stamps
{
   /// <summary>
   /// A job that measures the cut layout of a registered table on a sheet.
   /// </summary>
   internal abstract partial class TableInStampCutJob : IEquatable<TableInStampCutJob>
   {
      /// <summary>
      /// Held as object so the base type can compare requests of any TSource; the record's value
      /// equality decides job equality.
      /// </summary>
      private readonly object _cutRequest;
      /// <summary>
      /// Not part of equality: two jobs that differ only in their content keys compare equal.
      /// </summary>
      private readonly ConstantList<TableInStampContentKey> _contentKeys;

      /// <summary>
      /// Private, so only the nested job type can derive from this class.
      /// </summary>
      private TableInStampCutJob(
         ViewId sheetId,
         object cutRequest,
         ConstantList<TableInStampContentKey> contentKeys)
      {
         SheetId = sheetId;
         _cutRequest = cutRequest;
         _contentKeys = contentKeys;
      }

      /// <summary>Gets the identity of the table to measure.</summary>
      public abstract FamilyId TableId { get; }

      public ViewId SheetId { get; }

      public static TableInStampCutJob Of<TSource>(
         TableInStampCutter<TSource> cutter,
         ViewId sheetId,
         TableInStampCutRequest<TSource> request,
         IDataCacheEntry<ITableInStampData<ITableInStamp>> tableDataEntry,
         ConstantList<TableInStampContentKey> contentKeys)
      {
         Guard.ThrowIf.Argument.IsNull(cutter);
         Guard.ThrowIf.Argument.IsNull(request);
         Guard.ThrowIf.Argument.IsNull(tableDataEntry);
         Guard.ThrowIf.Argument.IsStructNotInitialized(contentKeys.IsValid, nameof(contentKeys));

         return new KindJob<TSource>(
            cutter,
            sheetId,
            request,
            tableDataEntry,
            contentKeys);
      }

      /// <summary>Calculates the current occupied layout.</summary>
      public abstract TableInStampCutStatus CutLayout(
         ITableInStampMeasureCutting cutting);

      /// <summary>
      /// Because records compare by value, a job rebuilt from an equal request for the same sheet
      /// equals the old one; the cutter, the cache entry and the content keys are ignored.
      /// </summary>
      public bool Equals(TableInStampCutJob? other) =>
         other is not null &&
         SheetId.Equals(other.SheetId) &&
         _cutRequest.Equals(other._cutRequest);

      public override bool Equals(object? obj) => Equals(obj as TableInStampCutJob);

      /// <summary>
      /// Hashes the same two values that Equals compares, as dictionary and set lookups require.
      /// </summary>
      public override int GetHashCode() => HashCode.Combine(SheetId, _cutRequest);

      private sealed class KindJob<TSource> : TableInStampCutJob
      {
         private readonly TableInStampCutter<TSource> _cutter;
         private readonly TableInStampCutRequest<TSource> _request;
         private readonly IDataCacheEntry<ITableInStampData<ITableInStamp>> _tableDataEntry;

         public KindJob(
            TableInStampCutter<TSource> cutter,
            ViewId sheetId,
            TableInStampCutRequest<TSource> request,
            IDataCacheEntry<ITableInStampData<ITableInStamp>> tableDataEntry,
            ConstantList<TableInStampContentKey> contentKeys)
            : base(sheetId, request, contentKeys)
         {
            Guard.ThrowIf.Argument.IsNull(cutter);
            Guard.ThrowIf.Argument.IsNull(request);
            Guard.ThrowIf.Argument.IsNull(tableDataEntry);
            Guard.ThrowIf.Argument.IsStructNotInitialized(contentKeys.IsValid, nameof(contentKeys));

            _cutter = cutter;
            _request = request;
            _tableDataEntry = tableDataEntry;
         }

         public override FamilyId TableId => _request.TableId;

         public override TableInStampCutStatus CutLayout(
            ITableInStampMeasureCutting cutting)
         {
            Guard.ThrowIf.Argument.IsNull(cutting);

            // Read on each call rather than at construction, so a job built before its data
            // arrives can still be measured later.
            ITableInStampData<ITableInStamp>? tableData =
               _tableDataEntry.GetData();

            // When the cache entry has no data yet, NotReady is returned without calling the
            // cutter.
            return tableData is null
               ? TableInStampCutStatus.NotReady
               : _cutter.CutLayout(
                  cutting,
                  SheetId,
                  _request,
                  tableData);
         }
      }
   }
}
