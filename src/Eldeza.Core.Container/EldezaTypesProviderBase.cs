/*
 * Scans a fixed list of assemblies once, during construction, and keeps every loaded type except
 * interceptor proxy classes in one stored list. Each query method starts a new TypeEnumeration
 * over that list and applies one filter, so callers can chain more filters without touching the
 * stored types. Type loading fails loudly: a partial load is rethrown with the assembly name
 * instead of yielding the types that did load.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container
{
    public abstract class EldezaTypesProviderBase : IEldezaTypesProvider
    {
        protected EldezaTypesProviderBase(ConstantList<System.Reflection.Assembly> assemblies)
        {
            // ConstantList is checked through its IsValid flag rather than for null, since the
            // guard targets an uninitialized struct.
            ThrowIf.Argument.IsStructNotInitialized(assemblies.IsValid, nameof(assemblies));
            Assemblies = assemblies;
            // Types are collected eagerly, so an assembly whose types cannot all load makes the
            // constructor throw.
            Types = CollectTypes(assemblies);
        }

        public ConstantList<System.Reflection.Assembly> Assemblies { get; }
        public ConstantList<System.Type> Types { get; }

        /// <summary>
        /// Each call builds a fresh TypeEnumeration, which matters because its filter methods
        /// replace its own sequence and return the same instance; a shared instance would stack
        /// filters from unrelated queries.
        /// </summary>
        public TypeEnumeration EnumerateTypes()
        {
            return new TypeEnumeration(Types.AsEnumerable());
        }

        public TypeEnumeration TypesWithAttribute<TAttribute>() where TAttribute : System.Attribute
        {
            return EnumerateTypes().WithAttribute<TAttribute>();
        }

        public TypeEnumeration TypesWithBase<TBase>()
        {
            return EnumerateTypes().WhereAssignableTo<TBase>();
        }

        public TypeEnumeration TypesWithBase(System.Type baseType)
        {
            ThrowIf.Argument.IsNull(baseType, nameof(baseType));
            return EnumerateTypes().WhereAssignableTo(baseType);
        }

        private static ConstantList<System.Type> CollectTypes(ConstantList<System.Reflection.Assembly> assemblies)
        {
            // Types are loaded per assembly first so their total count can size the builder. For
            // example, assemblies with 40 and 60 types give a capacity of 100, which is an upper
            // bound because proxy classes are dropped afterwards.
            var typeArrays = new System.Type[assemblies.Count][];
            var maxCountOfTypes = 0;

            for (var i = 0; i < assemblies.Count; ++i)
            {
                typeArrays[i] = LoadTypes(assemblies[i]);
                maxCountOfTypes += typeArrays[i].Length;
            }

            var builder = ConstantList.CreateBuilder<System.Type>(maxCountOfTypes);

            foreach (var types in typeArrays)
            {
                // IsDefined with false checks only the type itself, so a subclass of a proxy class
                // is kept.
                foreach (var type in types)
                {
                    //We exclude the interceptor-proxies
                    if (type.IsDefined(typeof(Eldeza.Interceptors.InterceptorProxyClassAttribute), false) == false)
                        builder.Add(type);
                }
            }

            return builder.MoveToConstant();
        }

        [System.ComponentModel.Localizable(false)]
        private static System.Type[] LoadTypes(System.Reflection.Assembly assembly)
        {
            // GetTypes throws ReflectionTypeLoadException when some types fail to load. The new
            // exception keeps the same Types and LoaderExceptions arrays and adds the assembly
            // name.
            try
            {
                return assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException rtle)
            {
                throw new System.Reflection.ReflectionTypeLoadException(rtle.Types, rtle.LoaderExceptions, "Types of " + assembly.GetName().Name + " are not fully loaded, so the set of types would be silently incomplete");
            }
        }
    }
}
