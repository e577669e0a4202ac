using System;
using CommonRegister.ViewModels;
using DllWrapper.Register;

namespace CommonRegister.Helpers
{
    /// <summary>
    /// 通知宿主程序的入口：宿主订阅这些事件，未订阅时不做任何事
    /// </summary>
    public static class CommonUrlAction
    {
        #region GA 常量

        public const string PAGE_URL_ACOUNTCENTER = "account_center";
        public const string PageAction_Orders = "orders";
        public const string PageAction_Orders_UnlogonBrowser = "orders_unlogon_browser";
        public const string PageAction_Orders_OperateResult = "orders_operate_result";
        public const string PageAction_Permissions = "permissions";
        public const string PageAction_Permissions_UnlogonBrowser = "permissions_unlogon_browser";
        public const string PageAction_Permissions_OperateResult = "permissions_operate_result";
        public const string OperateResult_NetError = "net_error";
        public const string OperateResult_DataError = "data_error";

        #endregion

        #region 宿主设置的回调

        /// <summary>
        /// 压缩日志，返回日志所在文件夹
        /// </summary>
        public static Func<string> CompressLog { get; set; }

        /// <summary>
        /// GA 统计(category, action, label)
        /// </summary>
        public static event Action<string, string, string> GACollect;

        /// <summary>
        /// 用浏览器打开网址
        /// </summary>
        public static event Action<string> OpenBrowser;

        /// <summary>
        /// 打开官网购买
        /// </summary>
        public static event Action<EnumBuyType> OfficalBuyProduct;

        /// <summary>
        /// 订单问题
        /// </summary>
        public static event Action OrderProblem;

        /// <summary>
        /// 查询注册信息
        /// </summary>
        public static event Action RegisterQuery;

        /// <summary>
        /// 注册状态改变
        /// </summary>
        public static event Action<RegisterResult, RegisterInfoModel> RegisterStateChanged;

        /// <summary>
        /// 注册成功后打开网址
        /// </summary>
        public static event Action RegisterSuccessNaviWebUrl;

        /// <summary>
        /// 技术支持
        /// </summary>
        public static event Action Support;

        /// <summary>
        /// 反注册成功
        /// </summary>
        public static event Action UnRegisterSuccess;

        #endregion

        #region 通知宿主

        public static void OnGACollect(string category, string action, string label)
        {
            GACollect?.Invoke(category, action, label);
        }

        public static void OnOpenBrowser(string url)
        {
            OpenBrowser?.Invoke(url);
        }

        public static void OnOfficalBuyProduct(EnumBuyType buyType)
        {
            OfficalBuyProduct?.Invoke(buyType);
        }

        public static void OnOrderProblem()
        {
            OrderProblem?.Invoke();
        }

        public static void OnRegisterQuery()
        {
            RegisterQuery?.Invoke();
        }

        public static void OnRegisterStateChanged(RegisterResult result, RegisterInfoModel info)
        {
            RegisterStateChanged?.Invoke(result, info);
        }

        public static void OnRegisterSuccessNaviWebUrl()
        {
            RegisterSuccessNaviWebUrl?.Invoke();
        }

        public static void OnSupport()
        {
            Support?.Invoke();
        }

        public static void OnUnRegisterSuccess()
        {
            UnRegisterSuccess?.Invoke();
        }

        #endregion
    }
}
