using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Prisarix.Collections.WriteProtected.Constant.Set;

/// <summary>
/// Factory methods for constant sets.
/// </summary>
[GeneratedCode("T4", "unknown")]
public static class ConstantSet
{
    /// <summary>Creates a new builder with the specified capacity.</summary>
    public static ConstantSet<T>.Builder CreateBuilder<T>(int capacity = 0) => ConstantSet<T>.CreateBuilder(capacity);

    /// <summary>Creates a new builder containing the specified items.</summary>
    public static ConstantSet<T>.Builder CreateBuilder<T>(IEnumerable<T> items) => ConstantSet<T>.CreateBuilder(items);

    /// <summary>Creates a new builder using the specified comparer.</summary>
    public static ConstantSet<T>.Builder CreateBuilder<T>(IEqualityComparer<T>? comparer) => ConstantSet<T>.CreateBuilder(comparer);

    /// <summary>Creates a new builder with the specified capacity and comparer.</summary>
    public static ConstantSet<T>.Builder CreateBuilder<T>(int capacity, IEqualityComparer<T>? comparer) => ConstantSet<T>.CreateBuilder(capacity, comparer);

    /// <summary>Creates a new builder containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T>.Builder CreateBuilder<T>(IEnumerable<T> items, IEqualityComparer<T>? comparer) => ConstantSet<T>.CreateBuilder(items, comparer);

    /// <summary>Returns an empty set.</summary>
    public static ConstantSet<T> Create<T>() => ConstantSet<T>.Empty;

    /// <summary>Creates an empty set using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(IEqualityComparer<T>? comparer) => CreateBuilder<T>(comparer).MoveToConstant();

    /// <summary>Creates a set containing the specified item.</summary>
    public static ConstantSet<T> Create<T>(T item1)
    {
        var builder = CreateBuilder<T>(1);
        builder.Add(item1);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified item, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(1, comparer);
        builder.Add(item1);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2)
    {
        var builder = CreateBuilder<T>(2);
        builder.Add(item1);
        builder.Add(item2);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(2, comparer);
        builder.Add(item1);
        builder.Add(item2);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3)
    {
        var builder = CreateBuilder<T>(3);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(3, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4)
    {
        var builder = CreateBuilder<T>(4);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(4, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5)
    {
        var builder = CreateBuilder<T>(5);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(5, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6)
    {
        var builder = CreateBuilder<T>(6);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(6, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7)
    {
        var builder = CreateBuilder<T>(7);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(7, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8)
    {
        var builder = CreateBuilder<T>(8);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(8, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9)
    {
        var builder = CreateBuilder<T>(9);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(9, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10)
    {
        var builder = CreateBuilder<T>(10);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(10, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11)
    {
        var builder = CreateBuilder<T>(11);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(11, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12)
    {
        var builder = CreateBuilder<T>(12);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(12, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13)
    {
        var builder = CreateBuilder<T>(13);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(13, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13, T item14)
    {
        var builder = CreateBuilder<T>(14);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        builder.Add(item14);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13, T item14, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(14, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        builder.Add(item14);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13, T item14, T item15)
    {
        var builder = CreateBuilder<T>(15);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        builder.Add(item14);
        builder.Add(item15);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13, T item14, T item15, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(15, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        builder.Add(item14);
        builder.Add(item15);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13, T item14, T item15, T item16)
    {
        var builder = CreateBuilder<T>(16);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        builder.Add(item14);
        builder.Add(item15);
        builder.Add(item16);
        return builder.MoveToConstant();
    }

    /// <summary>Creates a set containing the specified items, using the specified comparer.</summary>
    public static ConstantSet<T> Create<T>(T item1, T item2, T item3, T item4, T item5, T item6, T item7, T item8, T item9, T item10, T item11, T item12, T item13, T item14, T item15, T item16, IEqualityComparer<T>? comparer)
    {
        var builder = CreateBuilder<T>(16, comparer);
        builder.Add(item1);
        builder.Add(item2);
        builder.Add(item3);
        builder.Add(item4);
        builder.Add(item5);
        builder.Add(item6);
        builder.Add(item7);
        builder.Add(item8);
        builder.Add(item9);
        builder.Add(item10);
        builder.Add(item11);
        builder.Add(item12);
        builder.Add(item13);
        builder.Add(item14);
        builder.Add(item15);
        builder.Add(item16);
        return builder.MoveToConstant();
    }
}
