/*
 * Records a local dictionary reference id removal against another side's set operation; a third
 * member, LocalSetPrecedingClear, keeps a further local set operation alongside the conflict id.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;

public sealed record SetRemoveVsSetReferenceIdInDictionaryConflict(
  MergeConflictId ConflictId,
  RemoveReferenceIdFromDictionaryOperation LocalOperation,
  SetReferenceIdToDictionaryOperation OtherOperation,
  SetReferenceIdToDictionaryOperation LocalSetPrecedingClear) : ISetClearVsSetOperationsConflict<RemoveReferenceIdFromDictionaryOperation, SetReferenceIdToDictionaryOperation>;
