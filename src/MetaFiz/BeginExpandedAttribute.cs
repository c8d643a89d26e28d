/*
 * Empty marker attribute that can go on any target. MetaEvent and other models put it on array
 * properties.
 */
using System;

namespace MetaFiz
{
    [AttributeUsage(AttributeTargets.All)]
    public class BeginExpandedAttribute : Attribute
    {
    }
}
