/*
 * Date filter presets plus a custom range choice.
 */
namespace Assistant.Data.Enums.Filters;

public enum DateFilterType
{
    Today,
    ThreeDays,
    Week,
    Custom
}
