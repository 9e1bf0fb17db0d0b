namespace Eldeza.Core.Container
{
    /// <summary>
    /// Marks a component that is registered only while the fixture TFixture is active.
    /// </summary>
    public interface IRequire<TFixture>;
}
