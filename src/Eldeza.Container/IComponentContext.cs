namespace Eldeza.Container
{
    /// <summary>
    ///     Контекст одного разрешения компонента: одинаков в подготовке и в разрешении одного и того же
    ///     экземпляра, поэтому служит ключом между ними
    /// </summary>
    public interface IComponentContext
    {
    }
}
