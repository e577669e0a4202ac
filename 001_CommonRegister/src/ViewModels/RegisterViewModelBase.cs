/*
 * Runs view-model operations with start, end and result callbacks around each one, and tracks
 * progress in a shared ViewData object. RunSingleStepMethod passes the work to SingleThreadRun,
 * which refuses to start while another run is active and then moves the work to a background task.
 * Inside that task, SyncRunWithEvents fires the start callback, which can veto the work, and then
 * runs the work, turning any exception into an error code. It then stores the result and fires the
 * end callback. SingleThreadRun then clears the running flag, lets a stop request override the
 * code, and fires the result callback. StopInTask sets the stop flag so that later checks report a
 * stop.
 */
namespace CommonRegister.ViewModels
{
    using CommonRegister.Enums;
    using CommonRegister.Helpers;
    using CommonRegister.Models;
    using System;
    using System.Threading.Tasks;
    using System.Windows;


    /// <summary>
    /// These callbacks are static on a non-generic class, so every RegisterViewModelBase&lt;T&gt;
    /// of every T shares one set of handlers.
    /// </summary>
    internal class RegisterViewModelBase
    {
        public static Action<EnumCommonRegisterOperateType, VMArg<object, bool>, ViewDataBase> VMActionProcessStartedWithArg { get; set; }
        public static Action<EnumCommonRegisterOperateType, ViewDataBase> VMActionProcessEnded { get; set; }
        public static Action<EnumResultType, ViewDataBase> VMActionResult { get; set; }
    }

    internal class RegisterViewModelBase<T> : RegisterViewModelBase where T : ViewDataBase, new()
    {
        /// <summary>
        /// Created through T's parameterless constructor. Only this class and its subclasses can
        /// replace it.
        /// </summary>
        public T ViewData { get; protected set; } = new T();

        /// <summary>
        /// 页面方法开始调用
        /// </summary>
        /// <param name="operateType">操作类型</param>
        /// <param name="arg">带回的参数</param>
        protected int OnVMProcessStarted(EnumCommonRegisterOperateType operateType, object arg = null)
        {
            // The current operation is recorded before the start callback runs, so handlers can
            // read it from ViewData.
            ViewData.CurrentOperate = operateType;

            // ReturnObj starts true, so the operation goes ahead unless a start handler sets it to
            // false.
            var ret = new VMArg<object, bool>(arg) { ReturnObj = true };

            LogHelper.WriteLog($"执行页面方法{operateType}开始: {GetType()}");

            if (VMActionProcessStartedWithArg != null)
                VMActionProcessStartedWithArg(operateType, ret, ViewData);

            // A cleared ReturnObj makes this return the Vetoed code. SyncRunWithEvents then skips
            // the work and passes that code on as the result.
            if (!ret.ReturnObj)
                return ret.ReturnObj ? 0 : (int)EnumResultType.Vetoed;//页面显示前做处理出现错误
            return 0;
        }

        /// <summary>
        /// 页面处理完毕
        /// </summary>
        /// <param name="operateType">操作类型</param>
        /// <param name="res">方法返回值</param>
        protected void OnVMProcessComplete(EnumCommonRegisterOperateType operateType, int res)
        {
            // The result is stored before the end callback runs, so handlers see the final code.
            ViewData.ResultValue = res;

            LogHelper.WriteLog($"执行页面方法{operateType}结束返回{res}: {ViewData.ResultType} {GetType()}");

            if (VMActionProcessEnded != null)
                VMActionProcessEnded(operateType, ViewData);
        }

        protected virtual void OnVMReturnResult()
        {
            VMActionResult?.Invoke(ViewData.ResultType, ViewData);
        }

        protected bool OnVMNeedStop()
        {
            // A pending stop request replaces any current result with the Stop code.
            if (this.ViewData.IsStopping)
                this.ViewData.ResultValue = (int)EnumResultType.Stop;

            // Any nonzero result counts as "stop", including earlier errors or a veto. A result of
            // 0 means carry on.
            return ViewData.ResultValue != 0;
        }

        protected int SyncRunWithEvents(EnumCommonRegisterOperateType oper, Func<int> func, object arg = null, bool isMultiThread = false)
        {
            int ret = 0;
            try
            {
                ret = OnVMProcessStarted(oper, arg);
                if (ret == 0 && func != null)//没有请求退出并且有方法名时执行方法
                    ret = func();
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog($"页面方法{oper}主动调用方法出现异常:{ex.Message} {GetType()}");
                // Thrown exceptions become the Exception code. The end callback below still runs,
                // so every started operation also reports an end.
                ret = (int)EnumResultType.Exception;
            }

            OnVMProcessComplete(oper, ret);

            return ret;
        }

        /// <summary>
        /// Fire-and-forget: it has no IsRunning guard, and VMActionResult is never raised for this
        /// path.
        /// </summary>
        protected void MultiThreadRun(EnumCommonRegisterOperateType oper, Func<int> func, object arg = null)
        {
            //使用多线程调用方法
            Task.Factory.StartNew(() => SyncRunWithEvents(oper, func, arg, true));
        }

        private void SingleThreadRun(Func<int> func)
        {
            //为true表示正在运行,需要等待方法执行完毕
            if (ViewData.IsRunning)
            {
                LogHelper.WriteLog($"编写的代码不合法:同一时间只允许有一个方法正在运行,请检查方法{func.Method.Name} {GetType().Name}，该方法将不被执行，请检查代码");
                return;
            }
            // Set before the task starts, so a call made straight after this one is already
            // rejected.
            ViewData.IsRunning = true;//为true表示正在运行,需要等待方法执行完毕
            Task.Factory.StartNew(() =>//异步调用方法
            {
                // The stop flag and result are reset at the start of each run, so values from a
                // previous run do not carry over.
                ViewData.IsStopping = false;
                ViewData.ResultValue = 0;
                int ret = 0;
                try
                {
                    ret = func();
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog($"执行方法{func.Method.Name}出现异常:{ex.Message} {this.GetType().Name}");
                    ret = (int)EnumResultType.Exception;
                }
                // IsRunning is cleared before the result callback, so a handler can start the next
                // operation.
                ViewData.IsRunning = false;
                // A stop request made during the run overrides any code, even success (0).
                if (ViewData.IsStopping)
                    ret = (int)EnumResultType.Stop;//请求退出
                ViewData.IsStopping = false;

                ViewData.ResultValue = ret;
                OnVMReturnResult();
            });
        }
        /// <summary>
        /// 单步方法执行
        /// </summary>
        /// <param name="method">要执行的方法</param>
        protected void RunSingleStepMethod(EnumCommonRegisterOperateType operateType, Func<int> method)
        {
            // Wraps the method so that the start and end callbacks fire inside the single-run
            // background task.
            SingleThreadRun(() => SyncRunWithEvents(operateType, () => method(), null, false));
        }

        /// <summary>
        /// 在线程中主动调用程序停止
        /// </summary>
        protected void StopInTask(Action act, bool isShowCancel)
        {
            // When isShowCancel is false the stop flag is left alone and only the action runs.
            if (isShowCancel)
                ViewData.IsStopping = true;

            //使用异步调用方式 避免UI不响应
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Any exception from the action is swallowed, and the caller is never told
                    // whether it succeeded.
                    act?.Invoke();
                }
                catch
                { }
            });
        }
    }
}
