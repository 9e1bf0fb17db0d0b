namespace Eldeza.Container
{
    /// <summary>
    ///     Создаёт компонент TReturn в заданном жизненном цикле
    /// </summary>
    public interface IFactory<out TReturn>
    {
        TReturn Create(ILifetime lifetime);
    }

    /// <summary>
    ///     Создаёт компонент TReturn в заданном жизненном цикле с аргументами, переданными в его конструктор
    /// </summary>
    public interface IFactory<in TArgument, out TReturn>
    {
        TReturn Create(ILifetime lifetime, TArgument argument);
    }

    /// <summary>
    ///     Создаёт компонент TReturn в заданном жизненном цикле с аргументами, переданными в его конструктор
    /// </summary>
    public interface IFactory<in TArgument1, in TArgument2, out TReturn>
    {
        TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2);
    }

    /// <summary>
    ///     Создаёт компонент TReturn в заданном жизненном цикле с аргументами, переданными в его конструктор
    /// </summary>
    public interface IFactory<in TArgument1, in TArgument2, in TArgument3, out TReturn>
    {
        TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3);
    }

    /// <summary>
    ///     Создаёт компонент TReturn в заданном жизненном цикле с аргументами, переданными в его конструктор
    /// </summary>
    public interface IFactory<in TArgument1, in TArgument2, in TArgument3, in TArgument4, out TReturn>
    {
        TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4);
    }

    /// <summary>
    ///     Создаёт компонент TReturn в заданном жизненном цикле с аргументами, переданными в его конструктор
    /// </summary>
    public interface IFactory<in TArgument1, in TArgument2, in TArgument3, in TArgument4, in TArgument5, out TReturn>
    {
        TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4, TArgument5 argument5);
    }
}
