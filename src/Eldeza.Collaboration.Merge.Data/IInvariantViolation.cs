namespace Eldeza.Collaboration.Merge.Data;

/// <summary>
/// Конфликт слияния, являющийся нарушением инварианта репозитория; может разрешиться неявно.
/// </summary>
public interface IInvariantViolation
{
}
