using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcStructureBuilding;

/// <summary>
/// Список графических оболочек для узла гибридной структуры
/// </summary>
public sealed class IfcGraphicShells
{
    /// <summary>
    /// Список графических оболочек
    /// </summary>
    private readonly ConstantList<IfcGraphicShell> _shells;
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="shells">Список графических оболочек</param>
    public IfcGraphicShells(ConstantList<IfcGraphicShell> shells)
    {
        // A default ConstantList is rejected here, so the shells list always holds an initialized
        // list; an empty but initialized list is accepted.
        Guard.ThrowIf.Argument.IsStructNotInitialized(shells.IsValid);
        
        _shells = shells;
    }

    /// <summary>
    /// Число графических оболочек
    /// </summary>
    public int Count => _shells.Count;

    /// <summary>
    /// Графическая оболочка по индексу
    /// </summary>
    /// <param name="index">Индекс оболочки</param>
    public IfcGraphicShell this[int index] => _shells[index];
}
