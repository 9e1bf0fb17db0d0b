using Eldeza.CadPlatform.Osnap;

namespace Eldeza.CadPlatform.Implementation.Osnap;

/// <summary>
/// Pairs a custom object snap mode with the entity type it applies to.
/// </summary>
public interface IConcurrentCustomOsnapModeProvider
{
    /// <summary> Тип отрисовываемой сущности </summary>
    Type CadDbEntityType { get; }

    /// <summary> Объектная привязка </summary>
    ICustomOsnapMode OsnapMode { get; }
}
