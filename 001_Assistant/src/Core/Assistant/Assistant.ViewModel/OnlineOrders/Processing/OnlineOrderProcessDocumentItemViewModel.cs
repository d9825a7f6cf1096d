/*
 * Wraps an online order item for a list row with up to two quick actions and elapsed time
 * readouts. The primary action comes from the item's PrimaryQuickAction and the secondary one from
 * the caller; both commands pass the item and their action to the same handler. An action is
 * visible unless it is None, and it is enabled through a settable flag that the command's
 * can-execute reads. Timer text, minute text and the progress fraction come from
 * OutstandedTimeCurrent and OutstandedTimeMax, shaped by Status, StatusCvz and IsCvz.
 */
using System;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Extensions;
using RENRILIO.Commands;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.OnlineOrders
{
    public class OnlineOrderProcessDocumentViewModel<TInterfaceEntity> : MvxNotifyPropertyChanged
        where TInterfaceEntity : class, IOnlineOrderItem
    {
        private bool _canExecutePrimaryCommand;
        private bool _canExecuteSecondaryCommand;

        private readonly TInterfaceEntity             _onlineOrderItem;
        private readonly OnlineOrderRequestQuickActions _primaryAction;
        private readonly OnlineOrderRequestQuickActions _secondaryAction;
        
        public OnlineOrderProcessDocumentViewModel(TInterfaceEntity onlineOrderItem,
                                                   Func<TInterfaceEntity, OnlineOrderRequestQuickActions, Task> contextActionCommandHandler, 
                                                   bool сanExecutePrimaryContextAction = true,
                                                   OnlineOrderRequestQuickActions secondaryAction = OnlineOrderRequestQuickActions.None, 
                                                   bool canExecuteSecondaryContextAction = false)
        {
            _onlineOrderItem = onlineOrderItem;
            // The primary action is taken from the item itself, while the secondary one must be
            // passed in and defaults to None.
            _primaryAction = onlineOrderItem.PrimaryQuickAction;
            _secondaryAction = secondaryAction;
            CanExecutePrimaryContextAction = сanExecutePrimaryContextAction;
            CanExecuteSecondaryContextAction = canExecuteSecondaryContextAction;
            IsPrimaryContextActionVisible = _primaryAction != OnlineOrderRequestQuickActions.None;
            IsSecondaryContextActionVisible = _secondaryAction != OnlineOrderRequestQuickActions.None;
            // Both can-execute delegates read the flag properties on each query, so setting a flag
            // after construction changes whether the command may run.
            PrimaryContextActionCommand = new SafeAsyncCommand(async () => await contextActionCommandHandler.Invoke(_onlineOrderItem, _primaryAction),
                () => CanExecutePrimaryContextAction);
            SecondaryContextActionCommand = new SafeAsyncCommand(async () => await contextActionCommandHandler.Invoke(_onlineOrderItem, _secondaryAction),
                () => CanExecuteSecondaryContextAction);
        }

        public bool IsPrimaryContextActionVisible { get; }
        
        public bool IsSecondaryContextActionVisible { get; }

        public ISafeAsyncCommand PrimaryContextActionCommand { get; }
        
        public ISafeAsyncCommand SecondaryContextActionCommand { get; }

        public bool CanExecutePrimaryContextAction
        {
            get => _canExecutePrimaryCommand;
            set => SetProperty(ref _canExecutePrimaryCommand, value);
        }
        
        public bool CanExecuteSecondaryContextAction
        {
            get => _canExecuteSecondaryCommand;
            set => SetProperty(ref _canExecuteSecondaryCommand, value);
        }

        public string PrimaryActionName => _primaryAction.GetDescription();

        public string SecondaryActionName => _secondaryAction.GetDescription();

        public string MinutesElapsedStringPresentation => GetMinutesElapsedStringPresentation();

        /// <summary>
        /// The cast truncates toward zero, so 12.9 minutes gives 12.
        /// </summary>
        public int MinutesElapsed => (int)_onlineOrderItem.OutstandedTimeCurrent.TotalMinutes;

        public double UsedTimePercentage => GetUsedTimePercentage();

        public string TimerText
        {
            get
            {
                switch (_onlineOrderItem.Status)
                {
                    case OnlineOrderDocumentStatus.Completed:
                        // A completed order still waiting for acceptance or deploy shows the
                        // elapsed-time title; any other completed order shows the completed-time
                        // title.
                        var isCvzM2DReceiving = _onlineOrderItem.StatusCvz == OnlineOrderCvzStatus.WaitingForAcception ||
                                                _onlineOrderItem.StatusCvz == OnlineOrderCvzStatus.WaitingForDeploy;
                        
                        return isCvzM2DReceiving
                            ? string.Format(Resources.Strings.OnlineOrderPassedTimeTitle, MinutesElapsed)
                            : string.Format(Resources.Strings.OnlineOrderCompletedTimeTitle, MinutesElapsed);
                    
                    case OnlineOrderDocumentStatus.Deleted:
                        return string.Empty;
                    
                    default:
                        return string.Format(Resources.Strings.OnlineOrderPassedTimeTitle, MinutesElapsed);
                }
            }
        }

        /// <summary>
        /// Returns the share of the allowed time already used, clamped to 0..1.
        /// </summary>
        private double GetUsedTimePercentage()
        {
            var currentTimeInMinutes = _onlineOrderItem.OutstandedTimeCurrent.TotalMinutes;
            var fullTimeInMinutes = _onlineOrderItem.OutstandedTimeMax.TotalMinutes;

            // Returns 0 when the maximum is zero, which avoids dividing by it, and for deleted
            // orders. It also returns 0 for completed orders that are not Cvz, because && binds
            // tighter than ||.
            if (fullTimeInMinutes == 0 || 
                _onlineOrderItem.Status == OnlineOrderDocumentStatus.Completed && !_onlineOrderItem.IsCvz ||
                _onlineOrderItem.Status == OnlineOrderDocumentStatus.Deleted)
            {
                return 0;
            }

            // For example, 15 of 30 minutes gives 0.5, 45 of 30 gives 1, and a negative current
            // time gives 0.
            return Math.Clamp(currentTimeInMinutes / fullTimeInMinutes, 0, 1);
        }

        private string GetMinutesElapsedStringPresentation()
        {
            // Negative elapsed time is clamped to 0 before flooring, so 7.8 minutes is shown as 7
            // and -2 as 0.
            var currentTimeInMinutes = Math.Clamp(_onlineOrderItem.OutstandedTimeCurrent.TotalMinutes, 0, double.MaxValue);
            var roundedTime = string.Format(Resources.Strings.OnlineOrdersMinutes, Math.Floor(currentTimeInMinutes));
            // Placeholder used where no running time should be shown.
            var stubTime = string.Format(Resources.Strings.OnlineOrdersMinutes, "--");

            switch (_onlineOrderItem.Status)
            {
                case OnlineOrderDocumentStatus.Completed:
                    // A completed order shows the placeholder when its Cvz status is Completed or
                    // when it is not a Cvz order at all; a Cvz order still in progress keeps
                    // showing minutes.
                    switch (_onlineOrderItem.StatusCvz)
                    {
                        case OnlineOrderCvzStatus.Completed:
                            return stubTime;
                                
                        default:
                            if (!_onlineOrderItem.IsCvz)
                            {
                                return stubTime;
                            }
                            return roundedTime;
                    }
                case OnlineOrderDocumentStatus.Deleted:
                    return string.Empty;
                default:
                    return roundedTime;
            }
        }
    }
}
