/*
 * Bare RecyclerView holder with no bindings or fields; it only wraps the item view it is given.
 */
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.ViewHolders
{
    public class LoadingViewHolder : RecyclerView.ViewHolder
    {
        public LoadingViewHolder(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LoadingViewHolder(View itemView) : base(itemView)
        {
        }
    }
}
