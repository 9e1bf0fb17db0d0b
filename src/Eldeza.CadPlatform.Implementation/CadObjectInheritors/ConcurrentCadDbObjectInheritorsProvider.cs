/*
 * Exposes the fixed list of custom object types as a ConstantList. A default, uninitialized list
 * struct is rejected through IsValid, so ObjectInheritorTypes always holds a built list.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors
{
    internal sealed class
        ConcurrentCadDbObjectInheritorsProvider : IConcurrentCadDbObjectInheritorsProvider
    {
        internal ConcurrentCadDbObjectInheritorsProvider(ConstantList<Type> objectInheritorTypes)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(objectInheritorTypes.IsValid, nameof(objectInheritorTypes));

            ObjectInheritorTypes = objectInheritorTypes;
        }

        public ConstantList<Type> ObjectInheritorTypes { get; }
    }
}
