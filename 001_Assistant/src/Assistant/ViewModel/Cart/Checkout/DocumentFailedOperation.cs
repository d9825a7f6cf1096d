/*
 * Lists the document operations that can fail: create, edit or post.
 */
namespace Assistant.ViewModel.Cart.Checkout;

public enum DocumentFailedOperation
{
    Create,
    Edit,
    Post
}
