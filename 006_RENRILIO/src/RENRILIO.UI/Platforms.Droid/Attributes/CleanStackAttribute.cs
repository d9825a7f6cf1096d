/*
 * Marker attribute for classes; it carries no data, and only code that reads it gives it meaning.
 */
using System;

namespace RENRILIO.UI.Platforms.Droid.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CleanStackAttribute : Attribute
    { }
}
