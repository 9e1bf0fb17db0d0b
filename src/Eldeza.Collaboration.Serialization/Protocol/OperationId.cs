namespace Eldeza.Collaboration.Serialization.Protocol
{
  /// <summary>
  /// Номер атомарной операции в потоке данных. Номера записываются в поток: не менять нумерацию.
  /// Номер 1 занят очисткой значения (ClearInstanceValueOperationSerializer задаёт его сам)
  /// </summary>
  public enum OperationId : byte
  {
    NewModel = 2,
    NewInstance = 3,
    SetRootObjectInModel = 4,
    SetInstanceValue = 5,
    SetInstanceValueOpened = 6,
    SetReferenceId = 7,
    InsertReferenceIdToCollection = 8,
    RemoveReferenceIdFromCollection = 9,
    SetReferenceIdToDictionary = 10,
    RemoveReferenceIdFromDictionary = 11,
  }
}
