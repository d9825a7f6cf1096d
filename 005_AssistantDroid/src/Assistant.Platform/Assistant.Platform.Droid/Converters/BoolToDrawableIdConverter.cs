/*
 * Picks one of two drawable ids from a boolean, with the pair passed as the converter parameter.
 */
using RENRILIO.Converters;

namespace Assistant.Droid.Converters
{
    public class BoolToDrawableIdConverter
        : GenericConverter<bool, (int, int), int>
    {
        public BoolToDrawableIdConverter()
            : base(Convert)
        {
        }

        private static int Convert(bool state, (int resourceTrueId, int resourceFalseId) resourceIds)
        {
            // The first tuple element is used for true and the second for false.
            return state ? resourceIds.resourceTrueId : resourceIds.resourceFalseId;
        }
    }
}
