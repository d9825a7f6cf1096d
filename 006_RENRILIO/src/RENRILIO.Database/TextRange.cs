/*
 * Start and end positions, both -1 until set, with a '%' separator constant.
 */
namespace RENRILIO.Data
{
    public class TextRange
    {
        public const char Separator = '%';
        public const int DefaulPosition = -1;

        public int Start { get; set; } = DefaulPosition;

        public int End { get; set; } = DefaulPosition;
    }
}
