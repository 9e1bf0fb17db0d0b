namespace Eldeza.CadPlatform.Implementation.Reactors.MouseClickedReactor;

/// <summary>
/// Handles a mouse click, given the CAD environment at that moment.
/// </summary>
public interface IMouseClickReactor
{
    /// <summary> Обрабатывает нажатия кнопки мыши </summary>
    /// <param name="environment"> Окружение САПР</param>
    void OnMouseClicked(CadEnvironment environment);
}
