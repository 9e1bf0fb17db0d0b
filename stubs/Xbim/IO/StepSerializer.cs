// Stand-in for Xbim.IO.Step21 (Xbim toolkit, not served): maps STEP records to the entity
// classes' attributes (by their EntityAttribute position) and back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Xbim.Common;
using Xbim.Common.Exceptions;
using Xbim.Common.Metadata;

namespace Xbim.IO.Step21
{
    internal static class StepSerializer
    {
        /// <summary>Creates every record's entity first, then sets attributes, so references resolve in any order.</summary>
        public static void Read(StepFile file, EntityCollection entities, ExpressMetaData metadata)
        {
            var created = new List<(PersistEntity Entity, StepRecord Record)>();
            foreach (StepRecord record in file.Records)
            {
                ExpressType type = metadata.ExpressType(record.EntityName)
                    ?? throw new XbimException($"Entity #{record.Label} of unknown type {record.EntityName}.");
                created.Add((entities.Create(type.Type, record.Label), record));
            }
            foreach (var (entity, record) in created)
            {
                foreach (var (order, property) in entity.ExpressType.Properties)
                {
                    if (order > record.Arguments.Count)
                    {
                        continue;
                    }
                    object? raw = record.Arguments[order - 1];
                    if (raw is null)
                    {
                        continue;
                    }
                    Type propertyType = property.PropertyInfo.PropertyType;
                    if (IsItemSet(propertyType))
                    {
                        Fill((IItemSetInternal)property.PropertyInfo.GetValue(entity)!, raw, entities, metadata);
                    }
                    else
                    {
                        property.PropertyInfo.SetValue(entity, Convert(raw, propertyType, entities, metadata));
                    }
                }
            }
        }

        public static string Write(IEnumerable<IPersistEntity> entities, string schemaName, string fileName, string author, string organization, string application)
        {
            var text = new StringBuilder();
            string timeStamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            // The header is rebuilt on every write from these arguments, with a fixed
            // CoordinationView description. Nothing from the header of an opened file is carried
            // over, whereas Xbim writes the model's own header.
            text.Append("ISO-10303-21;\nHEADER;\n");
            text.Append("FILE_DESCRIPTION(('ViewDefinition [CoordinationView]'),'2;1');\n");
            text.Append($"FILE_NAME('{StepText.Encode(fileName)}','{timeStamp}',('{StepText.Encode(author)}'),('{StepText.Encode(organization)}'),'{StepText.Encode(application)}','{StepText.Encode(application)}','');\n");
            text.Append($"FILE_SCHEMA(('{schemaName}'));\nENDSEC;\nDATA;\n");
            foreach (IPersistEntity entity in entities)
            {
                ExpressType type = entity.ExpressType;
                text.Append('#').Append(entity.EntityLabel.ToString(CultureInfo.InvariantCulture)).Append('=')
                    .Append(type.ExpressNameUpper).Append('(');
                for (var order = 1; order <= type.AttributeCount; order++)
                {
                    if (order > 1)
                    {
                        text.Append(',');
                    }
                    if (type.Properties.TryGetValue(order, out var property))
                    {
                        AppendValue(text, property.PropertyInfo.GetValue(entity), property.PropertyInfo.PropertyType);
                    }
                    else
                    {
                        text.Append('$');
                    }
                }
                text.Append(");\n");
            }
            text.Append("ENDSEC;\nEND-ISO-10303-21;\n");
            return text.ToString();
        }

        private static bool IsItemSet(Type type)
            => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IItemSet<>);

        private static void Fill(IItemSetInternal items, object raw, EntityCollection entities, ExpressMetaData metadata)
        {
            if (raw is not List<object?> list)
            {
                throw new XbimException("A list value was expected.");
            }
            foreach (object? item in list)
            {
                if (IsItemSet(items.ItemType))
                {
                    var nested = (IItemSetInternal)Activator.CreateInstance(
                        typeof(ItemSet<>).MakeGenericType(items.ItemType.GetGenericArguments()))!;
                    Fill(nested, item!, entities, metadata);
                    items.AddObject(nested);
                }
                else
                {
                    items.AddObject(Convert(item, items.ItemType, entities, metadata));
                }
            }
        }

        private static object? Convert(object? raw, Type target, EntityCollection entities, ExpressMetaData metadata)
        {
            if (raw is null)
            {
                return null;
            }
            target = Nullable.GetUnderlyingType(target) ?? target;
            switch (raw)
            {
                case StepReference reference:
                    return entities[reference.Label] ?? throw new XbimException($"Reference to missing entity #{reference.Label}.");
                case StepEnum enumValue when target.IsEnum:
                    return Enum.Parse(target, enumValue.Name);
                case StepTypedValue typed:
                    Type valueType = metadata.ValueType(typed.TypeName)
                        ?? throw new XbimException($"Unknown defined type {typed.TypeName}.");
                    return CreateValue(valueType, typed.Value);
            }
            if (typeof(IExpressValueType).IsAssignableFrom(target) && target.IsValueType)
            {
                return CreateValue(target, raw);
            }
            if (target == typeof(string) || target == typeof(bool))
            {
                return raw;
            }
            return System.Convert.ChangeType(raw, target, CultureInfo.InvariantCulture);
        }

        /// <summary>Builds a defined-type value through its one-argument constructor.</summary>
        private static object CreateValue(Type valueType, object? primitive)
        {
            var constructor = valueType.GetConstructors().First(c => c.GetParameters().Length == 1);
            Type parameterType = constructor.GetParameters()[0].ParameterType;
            object? argument = primitive is StepEnum logical ? logical.Name == "T" : primitive;
            return constructor.Invoke(new[] { System.Convert.ChangeType(argument, parameterType, CultureInfo.InvariantCulture) });
        }

        private static void AppendValue(StringBuilder text, object? value, Type declaredType)
        {
            switch (value)
            {
                case null:
                    text.Append('$');
                    return;
                case IPersistEntity entity:
                    text.Append('#').Append(entity.EntityLabel.ToString(CultureInfo.InvariantCulture));
                    return;
                case IExpressValueType expressValue:
                    Type declared = Nullable.GetUnderlyingType(declaredType) ?? declaredType;
                    if (declared.IsValueType)
                    {
                        AppendPrimitive(text, expressValue.Value);
                    }
                    else
                    {
                        // A value in a select slot carries its type name.
                        text.Append(value.GetType().Name.ToUpperInvariant()).Append('(');
                        AppendPrimitive(text, expressValue.Value);
                        text.Append(')');
                    }
                    return;
                case IItemSetInternal items:
                    text.Append('(');
                    var first = true;
                    foreach (object? item in items)
                    {
                        if (!first)
                        {
                            text.Append(',');
                        }
                        first = false;
                        AppendValue(text, item, items.ItemType);
                    }
                    text.Append(')');
                    return;
                case Enum enumValue:
                    text.Append('.').Append(enumValue.ToString()).Append('.');
                    return;
                default:
                    AppendPrimitive(text, value);
                    return;
            }
        }

        private static void AppendPrimitive(StringBuilder text, object? value)
        {
            switch (value)
            {
                case null:
                    text.Append('$');
                    break;
                case string s:
                    text.Append('\'').Append(StepText.Encode(s)).Append('\'');
                    break;
                case bool b:
                    text.Append(b ? ".T." : ".F.");
                    break;
                case double d:
                    // A STEP real always has a decimal point: 3 is written 3. and 1E-05 is 1.E-05.
                    string number = d.ToString("R", CultureInfo.InvariantCulture);
                    int exponent = number.IndexOf('E');
                    if (number.IndexOf('.') < 0)
                    {
                        number = exponent < 0 ? number + "." : number.Insert(exponent, ".");
                    }
                    text.Append(number);
                    break;
                default:
                    text.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;
            }
        }
    }
}
