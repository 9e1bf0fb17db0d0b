/*
 * Collects the public instance properties of a type together with those of every interface it
 * inherits, except IFamilyFacadeBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal static class FamilyFacadeHelper
{
    public static IReadOnlyList<PropertyInfo> GetPublicProperties(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        var propertyInfos = new List<PropertyInfo>();

        // The walk is breadth-first, despite the queue's name; typeMemory keeps an interface
        // reached through several paths from being visited twice.
        var typeMemory = new HashSet<Type>();
        var stack = new Queue<Type>();

        typeMemory.Add(type);
        stack.Enqueue(type);

        while (stack.Count > 0)
        {
            var current = stack.Dequeue();

            foreach (var iface in current.GetInterfaces())
            {
                // Only IFamilyFacadeBase itself is skipped; interfaces that IFamilyFacadeBase
                // inherits still appear in the start type's GetInterfaces and are walked.
                if (iface == typeof(IFamilyFacadeBase) || typeMemory.Contains(iface))
                {
                    continue;
                }

                typeMemory.Add(iface);
                stack.Enqueue(iface);
            }

            // Contains filters out properties already collected, so each PropertyInfo is added
            // once.
            var result = current.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(x => !propertyInfos.Contains(x));
            propertyInfos.AddRange(result);
        }
        
        return propertyInfos;
    }
}
