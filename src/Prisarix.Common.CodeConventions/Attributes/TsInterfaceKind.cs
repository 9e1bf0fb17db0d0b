namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Вид интерфейса TypeScript, заданный <see cref="TsInterfaceAttribute"/>.
/// </summary>
public enum TsInterfaceKind
{
    /// <summary>
    /// Фасад сущности (семейства) репозитория.
    /// </summary>
    EntityFacade
}
