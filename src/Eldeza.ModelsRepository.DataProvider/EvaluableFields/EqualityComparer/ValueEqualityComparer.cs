/*
 * Compares and hashes values structurally, so collections without their own equality compare by
 * contents. Equals and GetHashCode share one dispatch: IEquatable<T> values use the default
 * comparer; a T that is itself IReadOnlyList<>, IReadOnlySet<> or IReadOnlyDictionary<,> goes to
 * the matching comparer; otherwise the first such interface T implements is used, checking list,
 * then set, then dictionary; anything else falls back to object Equals and GetHashCode. The
 * collection comparers are generic in their element types, so they are closed and invoked through
 * reflection. They call back here for items, which recurses into nested collections.
 */
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields.EqualityComparer;

public static class ValueEqualityComparer
{
    public static bool Equals<T>(in T left, in T right)
    {
        ThrowIf.Argument.IsNull(left);
        ThrowIf.Argument.IsNull(right);


        // Tests the runtime type of left. A string or int goes to EqualityComparer<T>.Default,
        // while a List<int> is not IEquatable<List<int>> and falls through to the collection
        // checks.
        if (left is IEquatable<T>)
        return EqualityComparer<T>.Default.Equals(left, right);


        // The static type T picks the collection path, so values typed as object skip it and end
        // at object.Equals.
        var leftType = typeof(T);
        // Exact interface types are matched first because GetInterfaces on an interface type does
        // not list that interface itself.
        if (IsIReadOnlyListInterface(leftType))
        return EqualsIReadOnlyList(left, right, leftType);


        if (IsIReadOnlySetInterface(leftType))
        return EqualsIReadOnlySet(left, right, leftType);


        if (IsIReadOnlyDictionaryInterface(leftType))
        return EqualsIReadOnlyDictionary(left, right, leftType);


        // For a concrete type the first matching interface wins; for example, List<int> yields
        // IReadOnlyList<int> and compares element by element.
        if (TryGetReadOnlyListInterface(leftType, out var iReadOnlyList))
        return EqualsIReadOnlyList(left, right, iReadOnlyList);


        if (TryGetReadOnlySetInterface(leftType, out var iReadOnlySet))
        return EqualsIReadOnlySet(left, right, iReadOnlySet);


        if (TryGetReadOnlyDictionaryInterface(leftType, out var iReadOnlyDictionary))
        return EqualsIReadOnlyDictionary(left, right, iReadOnlyDictionary);


        // Reached by types with neither IEquatable<T> nor a read-only collection interface; a
        // class without an Equals override compares by reference here.
        return left.Equals(right);
    }

    public static int GetHashCode<T>(in T obj)
    {
        ThrowIf.Argument.IsNull(obj);
        // Takes the same branches in the same order as Equals, so a value is hashed by the same
        // rule it is compared by.
        if (obj is IEquatable<T>)
        return EqualityComparer<T>.Default.GetHashCode(obj);


        var objType = typeof(T);
        if (IsIReadOnlyListInterface(objType))
        return GetHashCodeOfIReadOnlyList(obj, objType);


        if (IsIReadOnlySetInterface(objType))
        return GetHashCodeOfIReadOnlySet(obj, objType);


        if (IsIReadOnlyDictionaryInterface(objType))
        return GetHashCodeOfIReadOnlyDictionary(obj, objType);


        if (TryGetReadOnlyListInterface(objType, out var iReadOnlyList))
        return GetHashCodeOfIReadOnlyList(obj, iReadOnlyList);


        if (TryGetReadOnlySetInterface(objType, out var iReadOnlySet))
        return GetHashCodeOfIReadOnlySet(obj, iReadOnlySet);


        if (TryGetReadOnlyDictionaryInterface(objType, out var iReadOnlyDictionary))
        return GetHashCodeOfIReadOnlyDictionary(obj, iReadOnlyDictionary);


        return obj.GetHashCode();
    }

    private static bool IsIReadOnlyListInterface(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyList<>);
    private static bool IsIReadOnlySetInterface(Type  type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlySet<>);
    private static bool IsIReadOnlyDictionaryInterface(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>);

    private static bool TryGetReadOnlyListInterface(Type tType, [MaybeNullWhen(false)] out Type iface)
    {
        iface = tType.GetInterfaces().FirstOrDefault(i => IsIReadOnlyListInterface(i));
        return iface is not null;
    }

    private static bool TryGetReadOnlySetInterface(Type tType, [MaybeNullWhen(false)] out Type iface)
    {
        iface = tType.GetInterfaces().FirstOrDefault(i => IsIReadOnlySetInterface(i));
        return iface is not null;
    }

    private static bool TryGetReadOnlyDictionaryInterface(Type tType, [MaybeNullWhen(false)] out Type iface)
    {
        iface = tType.GetInterfaces().FirstOrDefault(i => IsIReadOnlyDictionaryInterface(i));
        return iface is not null;
    }

    private static int GetHashCodeOfIReadOnlyList<T>(in T iReadOnlyList, Type iReadOnlyListInterface)
    {
        // Takes the element type from the closed interface, for example int from
        // IReadOnlyList<int>, and closes GetHashCodeList over it. T may be a concrete type such as
        // List<int>, whose element type is not known statically.
        var typeParameter       = iReadOnlyListInterface.GetGenericArguments()[0];
        var methodInfo          = typeof(ReadOnlyListComparer).GetMethod(nameof(ReadOnlyListComparer.GetHashCodeList));
        ThrowIf.Variable.IsNull(methodInfo);
        var genericMethod       = methodInfo.MakeGenericMethod(typeParameter);
        ThrowIf.Variable.IsNull(genericMethod);
        // The value is boxed into the argument array, and the boxed int result is unboxed on
        // return.
        var hash                = genericMethod.Invoke(null, new object[] { iReadOnlyList });
        ThrowIf.Variable.IsNull(hash);
        return (int) hash;
    }

    private static int GetHashCodeOfIReadOnlySet<T>(in T iReadOnlySet, Type iReadOnlySetInterface)
    {
        var typeParameter       = iReadOnlySetInterface.GetGenericArguments()[0];
        var methodInfo          = typeof(ReadOnlySetComparer).GetMethod(nameof(ReadOnlySetComparer.GetHashCodeSet));
        ThrowIf.Variable.IsNull(methodInfo);
        var genericMethod = methodInfo.MakeGenericMethod(typeParameter);
        ThrowIf.Variable.IsNull(genericMethod);
        var hash                = genericMethod.Invoke(null, new object[] { iReadOnlySet });
        ThrowIf.Variable.IsNull(hash);
        return (int) hash;
    }

    private static int GetHashCodeOfIReadOnlyDictionary<T>(in T iReadOnlyDictionary, Type iReadOnlyDictionaryInterface)
    {
        var typeParameters         = iReadOnlyDictionaryInterface.GetGenericArguments();
        // Closes the dictionary hasher over both type arguments, for example string and int for
        // IReadOnlyDictionary<string,int>.
        var (keyTypeParameter, valueTypeParameter) = (typeParameters[0], typeParameters[1]);
        var methodInfo             = typeof(ReadOnlyDictionaryComparer).GetMethod(nameof(ReadOnlyDictionaryComparer.GetHashCodeDictionary));
        ThrowIf.Variable.IsNull(methodInfo);
        var genericMethod          = methodInfo.MakeGenericMethod(keyTypeParameter, valueTypeParameter);
        ThrowIf.Variable.IsNull(genericMethod);
        var hash                   = genericMethod.Invoke(null, new object[] { iReadOnlyDictionary });
        ThrowIf.Variable.IsNull(hash);
        return (int) hash;
    }

    private static bool EqualsIReadOnlyList<T>(in T iReadOnlyList1, in T iReadOnlyList2, Type iReadOnlyListInterface)
    {
        // Both values share T, so one closed EqualsLists serves both; its reference and count
        // checks run before any item is compared.
        var typeParameter = iReadOnlyListInterface.GetGenericArguments()[0];
        var methodInfo    = typeof(ReadOnlyListComparer).GetMethod(nameof(ReadOnlyListComparer.EqualsLists));
        ThrowIf.Variable.IsNull(methodInfo);
        var genericMethod = methodInfo.MakeGenericMethod(typeParameter);
        ThrowIf.Variable.IsNull(genericMethod);
        // An exception thrown inside the invoked comparer reaches the caller wrapped in a
        // TargetInvocationException.
        var result = genericMethod.Invoke(null, new object[] { iReadOnlyList1, iReadOnlyList2 });
        ThrowIf.Variable.IsNull(result);
        return (bool) result;
    }

    private static bool EqualsIReadOnlySet<T>(in T iReadOnlySet1, in T iReadOnlySet2, Type iReadOnlySetInterface)
    {
        var typeParameter = iReadOnlySetInterface.GetGenericArguments()[0];
        var methodInfo    = typeof(ReadOnlySetComparer).GetMethod(nameof(ReadOnlySetComparer.EqualsSets));
        ThrowIf.Variable.IsNull(methodInfo);
        var genericMethod = methodInfo.MakeGenericMethod(typeParameter);
        ThrowIf.Variable.IsNull(genericMethod);
        var result = genericMethod.Invoke(null, new object[] { iReadOnlySet1, iReadOnlySet2 });
        ThrowIf.Variable.IsNull(result);
        return (bool) result;
    }

    private static bool EqualsIReadOnlyDictionary<T>(in T iReadOnlyDictionary1, in T iReadOnlyDictionary2, Type iReadOnlyDictionaryInterface)
    {
        var typeParameters         = iReadOnlyDictionaryInterface.GetGenericArguments();
        var (keyTypeParameter, valueTypeParameter) = (typeParameters[0], typeParameters[1]);
        var methodInfo             = typeof(ReadOnlyDictionaryComparer).GetMethod(nameof(ReadOnlyDictionaryComparer.EqualsDictionaries));
        ThrowIf.Variable.IsNull(methodInfo);
        var genericMethod = methodInfo.MakeGenericMethod(keyTypeParameter, valueTypeParameter);
        ThrowIf.Variable.IsNull(genericMethod);
        var result = genericMethod.Invoke(null, new object[] { iReadOnlyDictionary1, iReadOnlyDictionary2 });
        ThrowIf.Variable.IsNull(result);
        return (bool) result;
    }
}
