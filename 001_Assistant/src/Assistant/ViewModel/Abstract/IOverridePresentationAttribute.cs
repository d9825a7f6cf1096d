/*
 * Declares one read-write flag for overriding presentation.
 */
namespace Assistant.ViewModel.Abstract;

public interface IOverridePresentationAttribute
{
    bool ShouldOverridePresentation { get; set; }
}
