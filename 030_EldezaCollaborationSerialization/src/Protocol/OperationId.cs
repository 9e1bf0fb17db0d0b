namespace Eldeza.Collaboration.Serialization.Protocol
{
  /// <summary>
  /// Номер атомарной операции в потоке данных. Номера записываются в поток: не менять нумерацию
  /// </summary>
  public enum OperationId : byte
  {
    NewModel = 1,
    NewInstance = 2,
    SetRootObjectInModel = 3,
    SetInstanceValue = 4,
    SetInstanceValueOpened = 5,
    SetReferenceId = 6,
    InsertReferenceIdToCollection = 7,
    RemoveReferenceIdFromCollection = 8,
    SetReferenceIdToDictionary = 9,
    RemoveReferenceIdFromDictionary = 10,
  }
}
