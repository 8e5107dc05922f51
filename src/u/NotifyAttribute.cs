/*
 * Declares an attribute type with no members, so applying it carries no values.
 */
using System;

namespace u
{
    internal class NotifyAttribute : Attribute
    {
    }
}
