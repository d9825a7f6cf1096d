using System;

namespace Assistant.Droid.Extensions
{
    public static class BackPressedExtensions
    {
        /// <summary>
        /// When set, TabsRootActivity runs it on the back press instead of the default handling.
        /// </summary>
        public static Action BackPressedAction { get; set; }
    }
}
