/*
 * Supplies fixed resource strings for the title, subtitle and selectable-property label of a
 * dialog confirming cancellation of online order processing.
 */
using Assistant.Resources;
using Assistant.ViewModel.Dialog.Abstract;

namespace Assistant.ViewModel.Dialog.OnlineOrders;

public class ConfirmOrderProcessingCancellationDialogViewModel : BaseSelectablePropertyDialogViewModel
{
    public override string DialogTitleString => Strings.OnlineOrderCancelProcessing;

    public override string DialogSubtitleString => Strings.OnlineOrderCancelProcessingDialog;

    public override string SelectablePropertyTitle => Strings.OnlineOrderCleanGoods;
}
