/*
 * Holds, under one conflict id, a local operation that removes a reference id from a dictionary
 * against another operation that sets one, as an immutable record compared by value.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;

/// <summary>
/// Two instances with equal ids and equal operations compare equal.
/// </summary>
public sealed record RemoveVsSetReferenceIdInDictionaryConflict(
  MergeConflictId ConflictId,
  RemoveReferenceIdFromDictionaryOperation LocalOperation,
  SetReferenceIdToDictionaryOperation OtherOperation) : IOverlappingOperationsConflict<RemoveReferenceIdFromDictionaryOperation, SetReferenceIdToDictionaryOperation>;
