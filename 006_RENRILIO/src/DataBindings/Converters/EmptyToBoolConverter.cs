/*
 * Maps a collection to true when it has at least one item and false when it is empty, counting
 * through MvvmCross's non-generic Count extension.
 */
using MvvmCross.Binding.Extensions;
using System.Collections;

namespace RENRILIO.Converters
{
    public class EmptyToBoolConverter : GenericConverter<IEnumerable, bool>
    {
        public EmptyToBoolConverter()
            : base(Convert)
        {
        }

        public static bool Convert(IEnumerable collection)
            => collection.Count() > 0;
    }
}
