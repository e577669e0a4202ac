/*
 * A single instance listens to static events raised by RegisterViewModelBase and reacts when a
 * view-model action ends. For logon runs it sends the outcome, and on failure the reason, to
 * analytics through CommonUrlAction.OnGACollect. For some failed permission checks and background
 * logons it shows a limited-usage message box on the UI thread and, if the user accepts, opens the
 * logon view. The handlers are wired in the private constructor, so they are active only once the
 * class has been initialised through Instance.
 */
using System;
using System.Windows;
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.ViewModels;
using CommonRegister.Models;
using CommonRegister;
using CommonRegister.HelpersInternal;
using CommonRegister.Views.ViewControls;

namespace CommonRegister.Helpers
{
    internal class RegisterInteractivHelper
    {
        /// <summary>
        /// Eagerly created once per type initialisation; building it is what subscribes the
        /// handlers below.
        /// </summary>
        private static RegisterInteractivHelper _instance = new RegisterInteractivHelper();
        public static RegisterInteractivHelper Instance
        {
            get
            {
                return _instance;
            }
        }

        private RegisterInteractivHelper()
        {
            InitViewModelEvents();
        }

        protected void InitViewModelEvents()
        {
            try
            {
                // Both ProcessEnded handlers go on the same multicast event, so for each ended
                // action the analytics handler runs before the tips handler. The static events
                // also keep this instance referenced.
                RegisterViewModelBase.VMActionProcessStartedWithArg += OnVMActionProcessStarted;
                RegisterViewModelBase.VMActionProcessEnded += OnVMActionProcessEndedForGA;
                RegisterViewModelBase.VMActionProcessEnded += OnVMActionProcessEndedForTipsAtUnloginSucces;
                RegisterViewModelBase.VMActionResult += OnVMActionResult;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Subscribed but deliberately left empty; it reacts to nothing.
        /// </summary>
        protected void OnVMActionProcessStarted(EnumCommonRegisterOperateType type, VMArg<object, bool> args, ViewDataBase viewData)
        {

        }

        #region GA

        /// <summary>
        /// Only LogOn and LogOnBackground are reported; every other operation sends nothing. A
        /// failure sends two events: LogInFailed under GALevel1, then a reason under GAAction.
        /// Example: ResultType Expired sends LogInFailed, then L_Expired.
        /// </summary>
        protected void OnVMActionProcessEndedForGA(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
            if (operatetype == EnumCommonRegisterOperateType.LogOn || operatetype == EnumCommonRegisterOperateType.LogOnBackground)
            {
                if (viewData.ResultType == EnumResultType.Success)
                {
                    CommonUrlAction.OnGACollect(RS.GACategory, RS.GALevel1, GAResource.L_Success);
                }
                else
                {
                    CommonUrlAction.OnGACollect(RS.GACategory, RS.GALevel1, GAResource.LogInFailed);
                    switch (viewData.ResultType)
                    {
                        case EnumResultType.Expired:
                            {
                                CommonUrlAction.OnGACollect(RS.GACategory, RS.GAAction, GAResource.L_Expired);
                                break;
                            }
                        case EnumResultType.VertifyCodeError:
                            {
                                CommonUrlAction.OnGACollect(RS.GACategory, RS.GAAction, GAResource.CodeWrong);
                                break;
                            }
                        // These three result types share one reason label.
                        case EnumResultType.VertifyFailed:
                        case EnumResultType.BlackList:
                        case EnumResultType.AccountBlackList:
                            {
                                CommonUrlAction.OnGACollect(RS.GACategory, RS.GAAction, GAResource.L_VertifyFailed);
                                break;
                            }
                        case EnumResultType.PCLimited:
                            {
                                CommonUrlAction.OnGACollect(RS.GACategory, RS.GAAction, GAResource.L_PCLimited);
                                break;
                            }
                        case EnumResultType.NetworkError:
                            {
                                CommonUrlAction.OnGACollect(RS.GACategory, RS.GAAction, GAResource.NetWorkError);
                                break;
                            }
                        case EnumResultType.EmailError:
                            {
                                CommonUrlAction.OnGACollect(RS.GACategory, RS.GAAction, GAResource.EmailErr);
                                break;
                            }
                        case EnumResultType.Cracked:
                            {
                                CommonUrlAction.OnGACollect(RS.GACategory, RS.GAAction, GAResource.Cracked);
                                break;
                            }
                        // Any other non-success result type is reported as L_Unknown.
                        default:
                            {
                                CommonUrlAction.OnGACollect(RS.GACategory, RS.GAAction, GAResource.L_Unknown);
                                break;
                            }
                    }
                }
            }
        }

        #endregion

        #region TipsAtUnloginSucces

        /// <summary>
        /// Returns at once on success. Otherwise a tip is due in two cases. The first is
        /// GetPermissions ending in BlackList or AccountBlackList. The second is any failed
        /// LogOnBackground when not running as a toolkit sub-program. Example: GetPermissions
        /// ending in NetworkError shows nothing.
        /// </summary>
        protected void OnVMActionProcessEndedForTipsAtUnloginSucces(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
            bool showTips = false;
            if (viewData.ResultType == EnumResultType.Success)
            {
                return;
            }
            if (operatetype == EnumCommonRegisterOperateType.GetPermissions)
            {
                if (viewData.ResultType == EnumResultType.BlackList || viewData.ResultType == EnumResultType.AccountBlackList)
                {
                    showTips = true;
                    // Clears the user info held by the logon view model; this happens even if the
                    // dialog is later skipped.
                    NewRegisterBuyHelper.LogonViewModel.ViewData.UserInfo = null;
                }
            }
            else if (operatetype == EnumCommonRegisterOperateType.LogOnBackground && !ToolKitSupport.IsToolkitSubProgram)
            {
                showTips = true;
            }
            if (showTips)
            {
                // Avoids stacking a second message box: ResultValue is set to 0 and no dialog or
                // analytics event follows.
                if (DialogHelper.IsShowing(typeof(MessageBoxView)))
                {
                    viewData.ResultValue = 0;
                    return;
                }
                // DialogResult is read as soon as ShowSingtonDialog returns; only an explicit true
                // counts a buy click and opens the logon view.
                Action showDialog = () =>
                {
                    var title = ViewHelper.GetResource("Peasy.Dialog.LimitedUsage.Title");
                    var msg = ViewHelper.GetResource("Common.Logon.VIPLimited");
                    var messageBox = new MessageBoxView(title, msg, "");
                    DialogHelper.ShowSingtonDialog(messageBox, 422, "", null);
                    CommonUrlAction.OnGACollect("Unlogin", "Popup", "");
                    if (true == messageBox.DialogResult)
                    {
                        CommonUrlAction.OnGACollect("Unlogin", "Buy Vip", "");
                        NewRegisterBuyHelper.ShowLogonView();
                    }
                };
                // Invoke runs the dialog code on the UI thread and blocks the calling thread until
                // it finishes. With no current Application, nothing is shown and no event is sent.
                var dispatcher = Application.Current?.Dispatcher;
                dispatcher?.Invoke(showDialog);
                return;
            }
        }

        #endregion

        /// <summary>
        /// Subscribed but empty; action results are ignored here.
        /// </summary>
        protected void OnVMActionResult(EnumResultType type, ViewDataBase viewData)
        {

        }
    }
}
