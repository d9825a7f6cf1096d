namespace Assistant.Droid.EventArgs
{
    public class BottomSheetStateEventArgs : System.EventArgs
    {
        public BottomSheetStateEventArgs(int state)
        {
            State = state;
        }

        /// <summary>
        /// One of the BottomSheetBehavior.State* values.
        /// </summary>
        public int State { get; }
    }
}
