/*
 * Holds a key/value pair that asks navigation to clear the back stack.
 */
namespace Assistant.Common;

public static class NavigationConstants
{
    public const string CleanStackKey = "ClearBackStackWithNewTask";

    public const string CleanStackValue = "True";
}
