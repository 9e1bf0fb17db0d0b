/*
 * Registers every custom object type and then every custom entity type with the CAD inheritor
 * register, and collects the results into constant dictionaries keyed by the .NET type. The type
 * lists come from the two concurrent inheritor providers. For each type, the DWG class name is
 * read from its inheritor attribute and passed to the register. Each entity also picks up its menu
 * handler types. The two dictionaries are bundled into CadRegistrationData, which the menu and
 * osnap registrators then consume.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Eldeza.CadPlatform.AutoRun;
using Eldeza.CadPlatform.CadObjectInheritors.Attributes;
using Eldeza.CadPlatform.Implementation.MenuCommands;
using Eldeza.CadPlatform.Implementation.Osnap;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Objects.CustomObjects;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CadObjectRegistrator : ICadObjectRegistrator
    {
        private readonly IConcurrentCadDbObjectInheritorsProvider _objectInheritorsProvider;
        private readonly IConcurrentCadDbEntityInheritorsProvider _entityInheritorsProvider;

        public CadObjectRegistrator(
            IConcurrentCadDbObjectInheritorsProvider objectInheritorsProvider,
            IConcurrentCadDbEntityInheritorsProvider entityInheritorsProvider)
        {

            Guard.ThrowIf.Argument.IsNull(objectInheritorsProvider, nameof(objectInheritorsProvider));
            Guard.ThrowIf.Argument.IsNull(entityInheritorsProvider, nameof(entityInheritorsProvider));

            _objectInheritorsProvider = objectInheritorsProvider;
            _entityInheritorsProvider = entityInheritorsProvider;
        }

        public CadRegistrationData RegisterTypes(CadDbObjectInheritorRegister objectInheritorRegister)
        {
            var objectInheritors = _objectInheritorsProvider.ObjectInheritorTypes;
            var entityInheritors = _entityInheritorsProvider.EntityInheritorTypes;

            //register objects, objects must be registered before entities
            var registeredObjects = RegisterObjects(objectInheritors, objectInheritorRegister);
            //register entities
            var registeredEntities = RegisterEntities(entityInheritors, objectInheritorRegister);

            return new CadRegistrationData(registeredObjects, registeredEntities);
        }

        private Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Type, CadDbObjectRegistration> RegisterObjects(
            Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Type> objectInheritors,
            CadDbObjectInheritorRegister register)
        {
            // Capacity is set from the list count, because each object type adds exactly one
            // entry.
            var builder = Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary
                .CreateBuilder<Type, CadDbObjectRegistration>(objectInheritors.Count);

            foreach (var objectInheritorType in objectInheritors)
            {
                var attribute = objectInheritorType.GetCustomAttribute<CadDbObjectInheritorAttribute>();
                // When the attribute is absent, dwgClassName is null and is passed to the register
                // as it is.
                string dwgClassName = attribute?.DwgClassName;

                // The descriptor returned by the register is wrapped so that later steps can look
                // it up by type.
                var objectDescriptor = new CadDbObjectRegistration(
                    register.AddCadDbObjectInheritor(objectInheritorType, dwgClassName));

                builder.Add(objectInheritorType, objectDescriptor);
            }

            return builder.MoveToConstant();
        }

        private Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Type, CadDbEntityRegistration> RegisterEntities(
            IEnumerable<Type> entityInheritors,
            CadDbObjectInheritorRegister register)
        {
            var builder = Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary
                .CreateBuilder<Type, CadDbEntityRegistration>(0);

            foreach (var entityInheritorType in entityInheritors)
            {
                // Entities read CadDbEntityInheritorAttribute for their DWG class name, not the
                // object attribute.
                var attribute = entityInheritorType.GetCustomAttribute<CadDbEntityInheritorAttribute>();
                string dwgClassName = attribute?.DwgClassName;

                var entityDescriptor = register.AddCadDbEntityInheritor(
                    entityInheritorType, dwgClassName);
                // Every type enumerated here comes from this provider's own dictionary keys, so
                // the menu handler lookup always finds an entry.
                var menuHandlerTypes = _entityInheritorsProvider
                    .GetEntityMenuHandlers(entityInheritorType);
                var entityRegistration = new CadDbEntityRegistration(entityDescriptor, menuHandlerTypes);

                builder.Add(entityInheritorType, entityRegistration);
            }

            return builder.MoveToConstant();
        }
    }
}
