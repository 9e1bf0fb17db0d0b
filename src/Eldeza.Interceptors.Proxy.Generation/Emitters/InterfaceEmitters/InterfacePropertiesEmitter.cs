/*
 * Writes the properties of a proxy class, forwarding each rewritable interface property to a
 * target field and leaving the accessor bodies to the supplied IProxyBodyEmitter. It first
 * requires that the class declares no public non-virtual property outside its interfaces. It then
 * splits the matching properties into those the class implements explicitly and the rest. Explicit
 * ones are written first as Interface.Property declarations and implicit ones with an access
 * modifier; both take the field picked by their index through GetTargetFieldByIndex. Each accessor
 * hands the body emitter a format string with a {0} slot for the forwarded call.
 */
#nullable enable
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Eldeza.Interceptors.Proxy.Generation.Emitters.Utils;
using Eldeza.Interceptors.Proxy.Generation.Utils;
using Microsoft.CodeAnalysis;
using Prisarix.Common.Guard;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters.InterfaceEmitters
{
    /// <summary>
    /// Интерфейсный эмиттер свойств прокси-класса.
    /// </summary>
    [Localizable(false)]
    internal sealed class InterfacePropertiesEmitter : IPropertiesEmitter
    {
        /// <inheritdoc />
        public void EmitProperties
        (
            StringBuilder                   source,
            INamedTypeSymbol                interceptableClass,
            ImmutableArray<INamedTypeSymbol> interfaces,
            IProxyBodyEmitter               bodyEmitter)
        {
            // This fails with the class name when any property passes
            // IsNonInterfacePublicProperty; Any stops at the first match.
            Guard.ThrowIf.Precondition.Failed
            (
                !interceptableClass
                    .GetSymbols<IPropertySymbol>(IsNonInterfacePublicProperty)
                    .Any(),
                $"{interceptableClass.Name} contains non-interface public properties");
            
            // Both queries apply the same rewritable test and differ only on whether the class
            // implements the property explicitly, so no property passes both filters.
            var proxyProperties = interceptableClass
                .GetSymbols(interfaces
                    ,(IPropertySymbol classProperty, IPropertySymbol interfaceProperty)
                        => IsRewritableProperty(interfaceProperty) && !IsExplicitProperty(classProperty, interfaceProperty));
            
            var explicitInterfaceProperties = interceptableClass
                .GetSymbols<IPropertySymbol>(interfaces, (classProperty, interfaceProperty) 
                    => IsRewritableProperty(interfaceProperty) && IsExplicitProperty(classProperty, interfaceProperty));

            foreach (var (interfaceProperty, index) in explicitInterfaceProperties)
            {
                // The index that GetSymbols pairs with each property selects the target field the
                // accessors forward to.
                var targetField = index.GetTargetFieldByIndex();
                EmitExplicitInterfaceProperty(source, interfaceProperty, interceptableClass, targetField, bodyEmitter);
            }

            foreach (var (interfaceProperty, index) in proxyProperties)
            {
                var targetField = index.GetTargetFieldByIndex();
                EmitImplicitProperty(source, interfaceProperty, interceptableClass, targetField, bodyEmitter);
            }
        }

        private static void EmitExplicitInterfaceProperty
        (
            StringBuilder     source,
            IPropertySymbol   propertySymbol,
            INamedTypeSymbol  interceptableClass,
            string            targetField,
            IProxyBodyEmitter bodyEmitter)
        {
            // ContainingType supplies the interface name that qualifies the explicit declaration.
            var containingTypeName   = propertySymbol.ContainingType.ToString();
            var propertyDeclaration  = propertySymbol.GetPropertyDeclarationText();
            var propertyAccessText = propertySymbol.GetPropertyAccessText();

            source.AppendLine($"{propertySymbol.Type} {containingTypeName}.{propertyDeclaration}");
            using (source.PlaceBrace())
            {
                EmitPropertyBody(source, propertySymbol, interceptableClass, targetField, propertyAccessText, bodyEmitter);
            }
        }

        private static void EmitImplicitProperty
        (
            StringBuilder     source,
            IPropertySymbol   propertySymbol,
            INamedTypeSymbol  interceptableClass,
            string            targetField,
            IProxyBodyEmitter bodyEmitter)
        {
            var propertyDeclaration  = propertySymbol.GetPropertyDeclarationText();
            var propertyAccessText = propertySymbol.GetPropertyAccessText();
            var expectedAccessLevel  = propertySymbol.GetAccessModifier("public");

            source.AppendLine($"{expectedAccessLevel} {propertySymbol.Type} {propertyDeclaration}");
            using (source.PlaceBrace())
            {
                EmitPropertyBody(source, propertySymbol, interceptableClass, targetField, propertyAccessText, bodyEmitter);
            }
        }

        private static void EmitPropertyBody
        (
            StringBuilder     source,
            IPropertySymbol   propertySymbol,
            INamedTypeSymbol  interceptableClass,
            string            targetField,
            string            propertyAccessText,
            IProxyBodyEmitter bodyEmitter)
        {
            if (propertySymbol.GetMethod != null)
            {
                var modifier   = propertySymbol.GetMethod.GetPropertyMethodModifier();
                // Doubled braces leave a literal {0} in the text. For example, with targetField T
                // and access text .P, the getter format is T.P{0} and the setter format is T.P =
                // {0}; the body emitter fills the slot.
                var accessCode = $"{targetField}{propertyAccessText}{{0}}";

                source.AppendLine($"{modifier} get");
                using (source.PlaceBrace())
                {
                    // The getter passes all of its parameters as skip; for an indexer these are
                    // the index parameters.
                    bodyEmitter.EmitPropertyGetBody(source, propertySymbol.GetMethod, interceptableClass, accessCode, propertySymbol.GetMethod.Parameters);
                }
            }

            if (propertySymbol.SetMethod != null)
            {
                // A setter's last parameter is the implicit value, so removing it leaves only the
                // indexer parameters. For example, an indexer setter (int i, value) gives skip =
                // (i), and a plain property setter gives an empty array.
                var skip = propertySymbol.SetMethod.Parameters.RemoveAt(propertySymbol.SetMethod.Parameters.Length - 1);
                
                var modifier   = propertySymbol.SetMethod.GetPropertyMethodModifier();
                var accessCode = $"{targetField}{propertyAccessText} = {{0}}";
                
                source.AppendLine($"{modifier} set");
                using (source.PlaceBrace())
                {
                    bodyEmitter.EmitPropertySetBody(source, propertySymbol.SetMethod, interceptableClass, accessCode, skip);
                }
            }
        }

        private static bool IsRewritableProperty(IPropertySymbol property)
        {
            // && binds tighter than ||, so any interface property qualifies, while a class
            // property must be abstract or virtual and also public.
            return property.ContainingType.TypeKind == TypeKind.Interface ||
                   (property.IsAbstract || property.IsVirtual) && property.DeclaredAccessibility == Accessibility.Public;
        }
        
        private static bool IsExplicitProperty(IPropertySymbol classProperty, IPropertySymbol interfaceProperty)
        {
            // This is true when the class property is declared as an explicit implementation of
            // this exact interface property.
            return classProperty.ExplicitInterfaceImplementations.Contains(interfaceProperty);
        }
        
        private static bool IsNonInterfacePublicProperty(IPropertySymbol property, INamedTypeSymbol classSymbol)
        {
            var propertyIsInClass = SymbolEqualityComparer.Default.Equals(property.ContainingType, classSymbol);
            // Only a public, non-abstract, non-virtual property declared in the class itself can
            // be rejected.
            if (property.IsAbstract || property.IsVirtual || property.DeclaredAccessibility != Accessibility.Public || !propertyIsInClass)
            {
                return false;
            }

            // Such a property is still accepted when some interface property maps to it directly,
            // through an explicit implementation, or through the property it overrides.
            return !classSymbol.AllInterfaces
                .SelectMany(i => i.GetMembers().OfType<IPropertySymbol>())
                .Where(ip 
                    => classSymbol.FindImplementationForInterfaceMember(ip) is IPropertySymbol pr &&
                       (SymbolEqualityComparer.Default.Equals(pr, property) || IsExplicitProperty(property, ip) ||
                        SymbolEqualityComparer.Default.Equals(property.OverriddenProperty, pr)))
                .Any();
        }
    }
}
