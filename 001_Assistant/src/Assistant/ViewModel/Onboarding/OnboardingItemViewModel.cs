/*
 * Read-only item for one onboarding page. It holds the title, description, image name and the next
 * and back commands given by its creator, and it also passes the title and the starting selection
 * flag to the selectable base.
 */
using RENRILIO.Commands;

namespace Assistant.ViewModel.Onboarding;

public class OnboardingItemViewModel : SelectableItemViewModel<string>
{
    public OnboardingItemViewModel(
        string title,
        string description,
        string imageName,
        ISafeCommand nextCommand,
        ISafeCommand backCommand,
        bool isSelected = false) : base(title, isSelected)
    {
        Title = title;
        Description = description;
        ImageName = imageName;

        BackCommand = backCommand;
        NextCommand = nextCommand;
    }

    public ISafeCommand BackCommand { get; }

    public ISafeCommand NextCommand { get; }

    public string Title { get; }

    public string Description { get; }

    public string ImageName { get; }
}
