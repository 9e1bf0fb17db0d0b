/*
 * Schedules table measurements and runs them one at a time in the order they were requested.
 * Refresh and RecutTablesWithContent add pending cuts. TryCutNext takes the oldest table id from
 * the queue and measures its job. The job is then recorded as current, requeued after a failure,
 * or dropped. Three structures share state: current jobs by table, pending cuts with their attempt
 * counts, and the order queue, which may still hold ids whose pending cut was removed.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.CadViewDocuments.Stamps
{
   /// <summary>
   /// Owns current table jobs and their FIFO measurement attempts.
   /// </summary>
   internal sealed class TableInStampCutQueue
   {
      /// <summary>
      /// Attempts count from 0, so one scheduling measures a job at most three times before it is
      /// kept as current.
      /// </summary>
      private const int MaxCutAttempts = 3;
      private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
      private readonly ITableInStampMeasureCutting _cutting;
      /// <summary>
      /// Jobs that were measured, skipped because their sheet is open, or out of retries; an equal
      /// job read again is not rescheduled.
      /// </summary>
      private readonly Dictionary<FamilyId, TableInStampCutJob> _cutJobs = new();
      private readonly Dictionary<FamilyId, PendingCut> _pendingCuts = new();
      /// <summary>
      /// Ids are enqueued only when the table has no pending cut, and ids whose pending cut is gone
      /// are skipped when dequeued.
      /// </summary>
      private readonly Queue<FamilyId> _cutOrder = new();

      public TableInStampCutQueue(
         IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
         ITableInStampMeasureCutting cutting)
      {
         Guard.ThrowIf.Argument.IsNull(documentContainer);
         Guard.ThrowIf.Argument.IsNull(cutting);

         _documentContainer = documentContainer;
         _cutting = cutting;
      }

      /// <summary>
      /// Counts pending cuts, not queue entries, so stale ids left in the order queue do not keep
      /// this true.
      /// </summary>
      public bool HasPendingCuts => _pendingCuts.Count > 0;

      /// <summary>
      /// Keeps jobs for present tables and clears jobs for removed tables.
      /// </summary>
      public void Refresh(
         IReadOnlySet<FamilyId> presentTableIds,
         IReadOnlyCollection<TableInStampCutJob> readJobs)
      {
         Guard.ThrowIf.Argument.IsNull(presentTableIds);
         Guard.ThrowIf.Argument.IsNull(readJobs);

         // Scheduling runs before removal, so a read job for a table missing from presentTableIds
         // is dropped again in the same call.
         foreach (TableInStampCutJob job in readJobs)
            Schedule(job);

         RemoveAbsent(_cutJobs, presentTableIds);
         RemoveAbsent(_pendingCuts, presentTableIds);
      }

      public void RecutTablesWithContent(
         IReadOnlySet<TableInStampContentKey> changedContentKeys)
      {
         Guard.ThrowIf.Argument.IsNull(changedContentKeys);

         // The list is built first because ScheduleFirstAttempt changes _pendingCuts while
         // CurrentJobs enumerates it. A matching job that is already pending has its attempt count
         // reset to 0 but keeps its place in the order.
         foreach (TableInStampCutJob job in CurrentJobs()
            .Where(job => job.HasContentIn(changedContentKeys))
            .ToList())
         {
            ScheduleFirstAttempt(job);
         }
      }

      /// <summary>
      /// Measures the next pending layout, preserving result order.
      /// </summary>
      public bool TryCutNext()
      {
         // Returns false only when no pending cut remains; each call measures at most one job.
         if (!TryDequeue(out PendingCut? pendingCut))
            return false;

         Cut(pendingCut);
         return true;
      }

      private static void RemoveAbsent<TValue>(
         Dictionary<FamilyId, TValue> values,
         IReadOnlySet<FamilyId> presentIds)
      {
         // Keys are copied to a list before removal, since a Dictionary cannot be changed while
         // its keys are enumerated.
         foreach (var id in values.Keys.Where(id => !presentIds.Contains(id)).ToList())
            values.Remove(id);
      }

      /// <summary>
      /// A pending job hides the current job for the same table, so each table yields one job.
      /// </summary>
      private IEnumerable<TableInStampCutJob> CurrentJobs()
      {
         foreach (PendingCut cut in _pendingCuts.Values)
            yield return cut.Job;

         foreach ((FamilyId id, TableInStampCutJob job) in _cutJobs)
         {
            if (!_pendingCuts.ContainsKey(id))
               yield return job;
         }
      }

      private void Schedule(TableInStampCutJob job)
      {
         if (_pendingCuts.TryGetValue(job.TableId, out PendingCut? pending))
         {
            // An equal job keeps its attempt count and takes the newer instance; a different job
            // restarts at 0. The table is already queued, so nothing is enqueued.
            _pendingCuts[job.TableId] = job.Equals(pending.Job)
               ? pending with { Job = job }
               : new PendingCut(job, 0);
            return;
         }

         // A job equal to the current one for the table was already handled and is not measured
         // again.
         if (_cutJobs.TryGetValue(job.TableId, out TableInStampCutJob? existing) &&
            existing.Equals(job))
         {
            return;
         }

         ScheduleFirstAttempt(job);
      }

      private void ScheduleFirstAttempt(TableInStampCutJob job)
      {
         if (!_pendingCuts.ContainsKey(job.TableId))
            _cutOrder.Enqueue(job.TableId);

         _pendingCuts[job.TableId] = new(job, 0);
      }

      /// <summary>
      /// Removes the next pending cut in request order.
      /// </summary>
      private bool TryDequeue([NotNullWhen(true)] out PendingCut? pendingCut)
      {
         while (_cutOrder.TryDequeue(out FamilyId id))
         {
            // Queue entries of removed tables have no pending cut.
            if (!_pendingCuts.Remove(id, out pendingCut))
               continue;

            return true;
         }

         pendingCut = null;
         return false;
      }

      private void Cut(PendingCut pendingCut)
      {
         TableInStampCutJob job = pendingCut.Job;

         // Sheets open in the document container are not measured here.
         if (_documentContainer.ContainsDocument(job.SheetId))
         {
            _cutJobs[job.TableId] = job;
            return;
         }

         TableInStampCutStatus status = job.CutLayout(_cutting);

         switch (status)
         {
            case TableInStampCutStatus.Cut:
               _cutJobs[job.TableId] = job;
               break;

            case TableInStampCutStatus.Failed:
               Retry(pendingCut);
               break;

            // Cancelled and NotReady jobs are neither recorded nor requeued, so a later Refresh
            // with an equal job schedules them again.
            case TableInStampCutStatus.Cancelled:
            case TableInStampCutStatus.NotReady:
               break;

            default:
               throw new ArgumentOutOfRangeException(
                  nameof(pendingCut),
                  status,
                  null);
         }
      }

      private void Retry(PendingCut pendingCut)
      {
         TableInStampCutJob job = pendingCut.Job;
         // Example: a failure at Attempts 0 requeues with 1, then with 2; a failure at 2 gives 3,
         // which reaches MaxCutAttempts and keeps the job as current.
         int nextAttemptNumber = pendingCut.Attempts + 1;

         if (nextAttemptNumber >= MaxCutAttempts)
         {
            // After the last attempt the job is kept as current.
            _cutJobs[job.TableId] = job;
            return;
         }

         _pendingCuts[job.TableId] = pendingCut with { Attempts = nextAttemptNumber };
         // The id goes to the back of the queue, so tables already waiting are measured before
         // this retry.
         _cutOrder.Enqueue(job.TableId);
      }

      private sealed record PendingCut(TableInStampCutJob Job, int Attempts);
   }
}
