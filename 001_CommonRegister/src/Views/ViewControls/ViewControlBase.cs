/*
 * Keeps a static registry of the ViewControlBase instances currently loaded and fans view model
 * events out to them. A static constructor subscribes once to three static events on
 * RegisterViewModelBase, and each handler calls NotifyEveryView, which walks a snapshot of the
 * registry. Loaded adds the view, calls OnViewLoad and sets the flow direction; Unloaded calls
 * OnviewUnloaded and removes the view. Start notifications run on the thread that raised them,
 * while ended and result notifications are posted to each view's Dispatcher before reaching the
 * overridable hooks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CommonRegister.Enums;
using CommonRegister.Models;
using CommonRegister.ViewModels;
using System.Windows.Threading;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
namespace CommonRegister.Views.ViewControls
{
    public class ViewControlBase : UserControl
    {
        /// <summary>
        /// Shared by all instances and read or written only under lockobj, since view model events
        /// can arrive on worker threads while the UI thread loads or unloads views.
        /// </summary>
        private static List<ViewControlBase> _lstLoadedView;
        private static object lockobj;
        /// <summary>
        /// Null when the control is not hosted in a window or its window is not a DialogBase.
        /// </summary>
        private DialogBase _parentWindow;
        /// <summary>
        /// Runs once, before the first instance or static use, so the view model events are
        /// subscribed a single time however many views are created.
        /// </summary>
        static ViewControlBase()
        {
            _lstLoadedView = new List<ViewControlBase>();
            lockobj = new object();
            InitViewModelEvents();
        }
        /// <summary>
        /// 初始化viewmodel事件
        /// </summary>
        private static void InitViewModelEvents()
        {
            try
            {
                // Forwarded synchronously on the raising thread, so OnViewStartOperate overrides
                // must marshal UI work themselves, and the raiser waits for every view.
                RegisterViewModelBase.VMActionProcessStartedWithArg += (operatetype, arg, viewdata) =>
                {
                    NotifyEveryView((view) =>
                    {
                        view.VMOperateStarted(operatetype, arg, viewdata);
                    });//开始操作
                };

                // Each view queues its own handling on its Dispatcher, so the raiser does not wait
                // for the views.
                RegisterViewModelBase.VMActionProcessEnded += (operatetype, viewData) =>
                {
                    NotifyEveryView((view) =>
                    {
                        view.VMProcessEnded(operatetype, viewData);
                    });//操作结束
                };

                // Dispatched the same way as the ended event, once per loaded view.
                RegisterViewModelBase.VMActionResult += (resultType, viewData) =>
                {
                    NotifyEveryView((view) =>
                    {
                        view.VMResult(resultType, viewData);
                    });//返回结果
                };


            }
            catch
            {

            }
        }


        /// <summary>
        /// Notifies a copy of the list taken under lockobj, so a view loaded or unloaded during the
        /// loop shifts no other view out of it. A failure in one view never stops the rest from
        /// being notified.
        /// </summary>
        private static void NotifyEveryView(Action<ViewControlBase> act)
        {
            List<ViewControlBase> views;
            lock (lockobj)
            {
                views = new List<ViewControlBase>(_lstLoadedView);
            }
            for (int i = 0; i < views.Count; i++)
            {
                try
                {
                    var view = views[i];
                    if (act != null)
                        act(view);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Loaded and Unloaded can fire more than once for one control. A view loaded twice without
        /// an unload between them is added twice, is notified twice, and needs two unloads to leave
        /// the list, because List.Remove drops only the first match.
        /// </summary>
        public ViewControlBase()
        {
            this.Loaded += new RoutedEventHandler(ViewsBase_Loaded);
            this.Unloaded += new RoutedEventHandler(ViewsBase_Unloaded);
        }
        /// <summary>
        /// 父窗体
        /// </summary>
        public DialogBase ParentWindow
        {
            get { return _parentWindow; }
            private set { _parentWindow = value; }
        }

        private void ViewsBase_Loaded(object sender, RoutedEventArgs e)
        {
            LogHelper.WriteLog(string.Format("{0}的父窗体不是DialogBase类型.", this.GetType()));
            // Resolved on every load, so moving the control to another window updates it.
            ParentWindow = Window.GetWindow(this) as DialogBase;
            try
            {
                try
                {
                    lock (lockobj)
                    {
                        // Added before OnViewLoad, so a view model event raised from inside that
                        // hook already reaches this view.
                        _lstLoadedView.Add(this);
                    }
                    OnViewLoad();
                    // Applied after OnViewLoad returns. If the hook throws, this step is skipped
                    // and only the error is logged.
                    if (ResourceDictionaryHelper.IsArabel)
                    {
                        this.SetFlowDirection(FlowDirection.RightToLeft);
                    }
                    else
                    {
                        this.SetFlowDirection(FlowDirection.LeftToRight);
                    }

                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog("加载view时报错_{0} viewtype_{1}", ex.Message, this.GetType());
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("加载view时报错.报错信息_{0},view类型_{1}", ex.Message, GetType());
            }
        }

        private void ViewsBase_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                LogHelper.WriteLog(string.Format("{0}已经卸载.", this.GetType()));
                OnviewUnloaded();
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("卸载窗体{1}时报错.", ex.Message, this.GetType());
            }
            finally
            {
                // Removal sits in finally, so a throwing OnviewUnloaded override still takes the
                // view out of the registry and stops further notifications.
                lock (lockobj)
                {
                    _lstLoadedView.Remove(this);
                }
            }
        }


        /// <summary>
        /// 关闭父窗体
        /// </summary>
        protected void CloseParentWindow()
        {
            // Can be called from a worker thread. Invoke blocks the caller until the close has run
            // on the view's UI thread and uses ParentWindow as resolved at the last load.
            this.Dispatcher.Invoke(() =>
            {
                ParentWindow.Close();
            });
        }

        /// <summary>
        /// view被添加刀可视化树后的事件
        /// </summary>
        protected virtual void OnViewLoad()
        {

        }
        /// <summary>
        /// view卸载后的事件
        /// </summary>
        protected virtual void OnviewUnloaded()
        {

        }
        /// <summary>
        /// （重载）viewmodel开始操作的事件
        /// <para> 在viewmodel调用Start时被触发（注意调用线程）</para>
        /// </summary>
        /// <param name="operatetype">操作类型</param>
        /// <param name="arg">操作参数</param>
        /// <param name="viewdata">传入的数据</param>
        internal virtual void OnViewStartOperate(EnumCommonRegisterOperateType operatetype, CommonRegister.Models.VMArg<object, bool> arg, ViewDataBase viewdata)
        {

        }

        /// <summary>
        /// (重载)viewmodel更新进度的事件
        /// <para> 在viewmodel调用UpDateProgress时被触发（注意调用线程）</para>
        /// </summary>
        /// <param name="operateType">操作类型</param>
        /// <param name="percent">进度百分比</param>
        /// <param name="progressInfo">进度等详细信息</param>
        /// <param name="viewdata">viewmodel传入的数据</param>
        internal virtual void OnViewUpdateProgress(EnumCommonRegisterOperateType operateType, double percent, RunInfo progressInfo, ViewDataBase viewdata)
        {

        }
        /// <summary>
        /// （重载）viewmodel操作完成的事件
        /// <para> 在viewmodel调用ProcessEnded时被触发（注意调用线程）</para>
        /// </summary>
        /// <param name="operatetype">操作类型</param>
        /// <param name="viewData">viewmodel传入的数据</param>
        internal virtual void OnViewProcessEnded(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {

        }
        /// <summary>
        /// （重载）viewmodel封装的一系列结果的事件
        /// <para> 在viewmodel调用ShowResult时被触发（注意调用线程）</para>
        /// </summary>
        /// <param name="iresult">结果的类型（成功，失败，无连接）</param>
        /// <param name="operateResultInfo">viewmodel传入的数据</param>
        internal virtual void OnViewShowResult(EnumResultType iresult, ViewDataBase operateResultInfo)
        {

        }
        /// <summary>
        /// Called directly on the thread that raised the start event. If the override throws,
        /// arg.ReturnObj is set to false, which the raiser can read back from the shared arg. When
        /// several views are loaded, one failing view is enough to leave it false.
        /// </summary>
        private void VMOperateStarted(EnumCommonRegisterOperateType operatetype, CommonRegister.Models.VMArg<object, bool> arg, ViewDataBase viewdata)
        {
            try
            {
                LogHelper.WriteLog(string.Format("向{1}发送操作类型为{0}的启动指令.", operatetype, GetType()));
                OnViewStartOperate(operatetype, arg, viewdata);
            }
            catch (Exception ex)
            {
                arg.ReturnObj = false;
                LogHelper.WriteErrorLog("在{1}的{2}方法报错.", ex.Message, this.GetType());
            }
        }
        /// <summary>
        /// VM过程完毕
        /// </summary>
        /// <param name="operatetype"></param>
        /// <param name="viewData"></param>
        private void VMProcessEnded(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
            // BeginInvoke queues the call at Normal priority and returns at once. Exceptions from
            // the override surface here on the UI thread, not in NotifyEveryView, which is why
            // this lambda has its own try.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    try
                    {
                        OnViewProcessEnded(operatetype, viewData);

                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteErrorLog("在{0}的{1}方法报错.", ex.Message, this.GetType());
                    }
                }));
        }

        /// <summary>
        /// Posted to this view's UI thread like VMProcessEnded. Views on different dispatchers get
        /// the result in no fixed order relative to each other.
        /// </summary>
        private void VMResult(EnumResultType resultType, ViewDataBase viewData)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    // The log reads viewData.CurrentOperate inside the try, so a null viewData is
                    // only logged and OnViewShowResult is not called.
                    LogHelper.WriteLog(string.Format("{0}向{2}发送结果.{1}", viewData.CurrentOperate, resultType, this.GetType()));
                    OnViewShowResult(resultType, viewData);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog("在{1}的{2}方法报错.", ex.Message, this.GetType());
                }
            }));
        }
    }
}
