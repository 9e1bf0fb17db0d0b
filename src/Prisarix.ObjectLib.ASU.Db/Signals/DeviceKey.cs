namespace Prisarix.ObjectLib.ASU.Db.Signals;

/// <summary>
/// Ключ устройства — пара номер блока (<see cref="NodeId"/>) и номер устройства (<see cref="UnitId"/>).
/// </summary>
/// <param name="NodeId">
/// Номер блока, в котором устройство стоит.
/// </param>
/// <param name="UnitId">
/// Номер устройства в блоке.
/// </param>
public readonly record struct DeviceKey(int NodeId, int UnitId);
