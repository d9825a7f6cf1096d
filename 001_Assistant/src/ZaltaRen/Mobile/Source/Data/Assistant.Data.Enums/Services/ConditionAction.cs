/*
 * Action a condition applies: none, show, or hide.
 */
namespace Assistant.Data.Enums.Services;

public enum ConditionAction
{
    None,
    Show,
    Hide
}
