/*
 * Attribute that turns a background and a text color from hex strings into System.Drawing colors
 * once, when constructed.
 */
using System.Drawing;
using MvvmCross.Plugin.Color;

namespace Assistant.Attributes
{
    public class ColorHexStringAttribute : System.Attribute
    {
        /// <summary>
        /// Text color defaults to black when only a background is given.
        /// </summary>
        public ColorHexStringAttribute(string colorHexString, string textColorHexString = "#000000")
        {
            BgColor = MvxHexParser.ColorFromHexString(colorHexString);
            TextColor = MvxHexParser.ColorFromHexString(textColorHexString);
        }

        public Color BgColor { get; }
        public Color TextColor { get; }
    }
}
