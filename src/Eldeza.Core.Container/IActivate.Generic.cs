namespace Eldeza.Core.Container
{
    /// <summary>
    /// Activates the fixture TFixture when Activated returns true; registrations that require it
    /// (IRequire&lt;TFixture&gt;) are kept only then.
    /// </summary>
    public interface IActivate<TFixture> : IActivate;
}
