// Stand-in for EsAttribute of the maker's shared library (not shipped): Create makes the attribute
// object that a CustomAttributeData describes (its constructor run with the recorded arguments,
// then its named fields and properties set). It is in the global namespace because its caller,
// PeldeZa.Extensions.AssemblyExtensions, names it with no using.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public static class EsAttribute
{
    public static Attribute Create(CustomAttributeData data, Type type)
    {
        var parameterTypes = data.Constructor.GetParameters().Select(p => p.ParameterType.FullName).ToArray();
        var constructor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(c => c.GetParameters().Select(p => p.ParameterType.FullName).SequenceEqual(parameterTypes))
            ?? throw new MissingMethodException(type.FullName, ".ctor");
        var parameters = constructor.GetParameters();
        var arguments = data.ConstructorArguments.Select((a, i) => Value(a, parameters[i].ParameterType)).ToArray();
        var attribute = (Attribute)constructor.Invoke(arguments);
        foreach (var named in data.NamedArguments ?? new List<CustomAttributeNamedArgument>())
        {
            if (named.IsField)
            {
                var field = type.GetField(named.MemberName);
                field.SetValue(attribute, Value(named.TypedValue, field.FieldType));
            }
            else
            {
                var property = type.GetProperty(named.MemberName);
                property.SetValue(attribute, Value(named.TypedValue, property.PropertyType), null);
            }
        }
        return attribute;
    }

    /// <summary>The recorded value as the target type wants it: arrays built, enums from their numbers.</summary>
    private static object Value(CustomAttributeTypedArgument argument, Type target)
    {
        if (argument.Value is IEnumerable<CustomAttributeTypedArgument> items)
        {
            var elementType = target.IsArray ? target.GetElementType() : typeof(object);
            var list = items.ToList();
            var array = Array.CreateInstance(elementType, list.Count);
            for (int i = 0; i < list.Count; i++)
                array.SetValue(Value(list[i], elementType), i);
            return array;
        }
        if (argument.Value != null && target.IsEnum)
            return Enum.ToObject(target, argument.Value);
        if (argument.Value != null && target == typeof(object) && argument.ArgumentType.IsEnum)
            return Enum.ToObject(argument.ArgumentType, argument.Value);
        return argument.Value;
    }
}
