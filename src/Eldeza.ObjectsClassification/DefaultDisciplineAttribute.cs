/*
 * Holds one read-only Discipline value, set once by the constructor, on an attribute that may be
 * applied only to fields such as enum members.
 */
using System;

namespace Eldeza.ObjectsClassification;

[AttributeUsage(AttributeTargets.Field)]
public sealed class DefaultDisciplineAttribute : Attribute
{
    public DefaultDisciplineAttribute(Discipline discipline)
    {
        Discipline = discipline;
    }

    public Discipline Discipline { get; }
}
