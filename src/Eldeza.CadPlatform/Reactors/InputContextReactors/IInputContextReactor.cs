using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Reactors.InputContextReactors
{
    [PublicAPI]
    public interface IInputContextReactor
    {
        /// <summary> Срабатывает, когда CAD простаивает, т.е. ничего не делает </summary>
        void BeginQuiescentState(CadEnvironment cadEnvironment);

        /// <summary> Срабатывает, когда CAD начинает что-либо делать </summary>
        void EndQuiescentState(CadEnvironment cadEnvironment);
    }
}
