namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// 内部常量：邮箱格式与账号系统的 GA 名称
    /// </summary>
    internal static class UrlConstInternal
    {
        /// <summary>
        /// 邮箱格式
        /// </summary>
        internal const string RegEmail = @"^[A-Z0-9._%+-]+@[A-Z0-9-]+(\.[A-Z0-9-]+)*\.[A-Z]{2,}$";

        internal const string GA_CATEGORY = "account_system";
        internal const string GA_ACTION_AUTOLOGON = "auto_logon";
        internal const string GA_Label_AUTOLOGON = "auto_logon";
        internal const string GA_ACTION_USER_LOGON_TIME = "user_logon_time";
        internal const string GA_ACTION_USER_LOGON_RESULT = "user_logon_result";
        internal const string GA_Label_USER_LOGON_NEWCODE = "new_code";
        internal const string GA_Label_USER_LOGON_OLDCODE_FAILED = "old_code_failed";
        internal const string GA_Label_USER_LOGON_OLDCODE_SUCCEED = "old_code_succeed";
        internal const string GA_ACTION_DEVICE_BIND = "device_bind";
        internal const string GA_ACTION_DEVICE_BIND_TIME = "device_bind_time";
        internal const string GA_ACTION_DEVICE_BIND_RESULT = "device_bind_result";
        internal const string GA_Label_DEVICE_BIND_SUCCEED = "succeed";
        internal const string GA_Label_DEVICE_BIND_FAILED = "failed";
        internal const string GA_ACTION_ACT_BACK = "act_back";
        internal const string GA_ACTION_ACT_BACK_ACCOUNTNOTEXIST = "account_not_exist";
        internal const string GA_ACTION_ACT_BACK_SWITCHACCOUNT = "switch_account";
    }
}
