using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Prisarix.Collections.WriteProtected.Constant.List;

[GeneratedCode("T4", "unknown")]
public static class ConstantList
{
    #region CreateBuilder

    /// <summary> Create a builder for a constant list. </summary>
    /// <param name="capacity">Capacity of the list</param>
    public static ConstantList<T>.Builder CreateBuilder<T>(int capacity = 0) => ConstantList<T>.CreateBuilder(capacity);

    /// <summary> Create a builder for a constant list filled with the given items. </summary>
    /// <param name="list">Initial items of the list</param>
    public static ConstantList<T>.Builder CreateBuilder<T>(IEnumerable<T> list) => ConstantList<T>.CreateBuilder(list);
    #endregion

    #region Wrap

    /// <summary> Create a new constant list with no items. </summary>
    public static ConstantList<T> Create<T>() => ConstantList<T>.Empty;

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1)
    {
        var results = CreateBuilder<T>(1);
        results.Add(item1);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2)
    {
        var results = CreateBuilder<T>(2);
        results.Add(item1);
        results.Add(item2);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3)
    {
        var results = CreateBuilder<T>(3);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4)
    {
        var results = CreateBuilder<T>(4);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5)
    {
        var results = CreateBuilder<T>(5);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6)
    {
        var results = CreateBuilder<T>(6);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7)
    {
        var results = CreateBuilder<T>(7);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        results.Add(item7);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8)
    {
        var results = CreateBuilder<T>(8);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        results.Add(item7);
        results.Add(item8);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9)
    {
        var results = CreateBuilder<T>(9);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        results.Add(item7);
        results.Add(item8);
        results.Add(item9);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10)
    {
        var results = CreateBuilder<T>(10);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        results.Add(item7);
        results.Add(item8);
        results.Add(item9);
        results.Add(item10);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11)
    {
        var results = CreateBuilder<T>(11);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        results.Add(item7);
        results.Add(item8);
        results.Add(item9);
        results.Add(item10);
        results.Add(item11);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11,
        T item12)
    {
        var results = CreateBuilder<T>(12);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        results.Add(item7);
        results.Add(item8);
        results.Add(item9);
        results.Add(item10);
        results.Add(item11);
        results.Add(item12);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11,
        T item12, T item13)
    {
        var results = CreateBuilder<T>(13);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        results.Add(item7);
        results.Add(item8);
        results.Add(item9);
        results.Add(item10);
        results.Add(item11);
        results.Add(item12);
        results.Add(item13);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11,
        T item12, T item13, T item14)
    {
        var results = CreateBuilder<T>(14);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        results.Add(item7);
        results.Add(item8);
        results.Add(item9);
        results.Add(item10);
        results.Add(item11);
        results.Add(item12);
        results.Add(item13);
        results.Add(item14);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11,
        T item12, T item13, T item14, T item15)
    {
        var results = CreateBuilder<T>(15);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        results.Add(item7);
        results.Add(item8);
        results.Add(item9);
        results.Add(item10);
        results.Add(item11);
        results.Add(item12);
        results.Add(item13);
        results.Add(item14);
        results.Add(item15);
        return results.MoveToConstant();
    }

    /// <summary>Create a new constant list from the given elements.</summary>
    public static ConstantList<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11,
        T item12, T item13, T item14, T item15, T item16)
    {
        var results = CreateBuilder<T>(16);
        results.Add(item1);
        results.Add(item2);
        results.Add(item3);
        results.Add(item4);
        results.Add(item5);
        results.Add(item6);
        results.Add(item7);
        results.Add(item8);
        results.Add(item9);
        results.Add(item10);
        results.Add(item11);
        results.Add(item12);
        results.Add(item13);
        results.Add(item14);
        results.Add(item15);
        results.Add(item16);
        return results.MoveToConstant();
    }

    #endregion
}
