namespace Prisarix.Common.Guard;

/// <summary>
/// Проверки аргументов, переменных, полей и условий контракта: при нарушении бросают исключение,
/// в котором названо проверяемое имя.
/// </summary>
/// <remarks>
/// Экземпляры не создаются. Класс не запечатан лишь затем, чтобы те же проверки были доступны
/// под другими именами (<c>Guard.ThrowIf</c>, <c>Prisarix.Guard.ThrowIf</c> и т.д.), которыми
/// пользуется код.
/// </remarks>
public abstract partial class ThrowIf
{
    private protected ThrowIf()
    {
    }
}
