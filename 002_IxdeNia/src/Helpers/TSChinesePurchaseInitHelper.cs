/*
 * Loads the purchase dialogs' WPF resources into the running application, applies colour and size
 * settings read from a JSON style file, and passes UI actions on to handlers that the host
 * supplies. The CLR runs the static constructor once, before any static member of the class is
 * first used. It merges one language dictionary, then eight style dictionaries from the IxdeNia
 * assembly, and then calls LoadAllDialogStyle. That method reads TSBuyStyleConfig.json and hands
 * each non-empty setting to a TSResourceResetHelper setter, spread over four loaders that each
 * have their own try/catch. The Init methods store host services in AidedBase statics, and most
 * action methods record a GA click before raising their event.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using TS.Base;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.Services;

namespace IxdeNia.Helpers
{
    /// <summary>
    ///     资源初始化;
    /// </summary>
    public class TSChinesePurchaseInitHelper
    {
        /// <summary>
        /// Set at the end of AppDomainInitializer whether loading worked or not, because every
        /// failure there is caught and logged. Once it is true, a later run of AppDomainInitializer
        /// returns at once and nothing is retried.
        /// </summary>
        private static bool _isInit;

        /// <summary>
        /// The CLR runs this before the first access to any static member, so the first call to
        /// InitLogger, InitGABase, InitRegisters, an event subscription or an action method is what
        /// loads the resources. Logging during that load therefore goes to whatever
        /// AidedBase.LogProt already holds, not to a logger passed in by the call that triggered
        /// it.
        /// </summary>
        static TSChinesePurchaseInitHelper()
        {
            AppDomainInitializer();
        }

        /// <summary>
        /// A static event, so a subscribed handler stays referenced for the life of the process
        /// unless it is removed. FeedBack raises it after its GA call, and with no subscriber only
        /// the GA call has an effect.
        /// </summary>
        public static event Action FeedBackFunc;

        /// <summary>
        /// Raised by JumpWebBuy after GAHelpers.GAWebSiteUrlClicks.
        /// </summary>
        public static event Action JumpWebBuyFunc;

        /// <summary>
        /// Raised by PrivacyPolicy after GAHelpers.GAPrivacyClicks.
        /// </summary>
        public static event Action PrivacyPolicyFunc;

        /// <summary>
        /// Raised by UserAgreement after GAHelpers.GATermsConditionsClicks.
        /// </summary>
        public static event Action UserAgreementFunc;

        /// <summary>
        /// Raised by UserRegisterSucces, the only action here with no GA call before it.
        /// </summary>
        public static event Action UserRegisterSuccesFunc;

        /// <summary>
        /// The order matters. zh_CN.xaml is merged first and the ChineseStyle dictionaries after
        /// it, and WPF searches merged dictionaries from the last one added backward, so a key
        /// defined in both resolves to the later style dictionary. The JSON settings are applied
        /// only after all eight dictionaries have been added.
        /// </summary>
        private static void AppDomainInitializer()
        {
            // Only an earlier finished run returns here. The field starts false, so the first run
            // always goes on.
            if (_isInit)
                return;

            //-初始化语言资源;
            InitLanguageResource();

            // One try covers both the loop and the JSON step. If adding any dictionary throws, the
            // names after it are not added and LoadAllDialogStyle is skipped for this run.
            try
            {
                //-添加资源;
                AidedBase.LogProt?.Info("LoadBuyAidResources");
                // Dictionaries are merged in this order, so moving a name changes which dictionary
                // wins when two of them define the same key.
                var allSource = new[]
                {
                    "TS.Setting",
                    "TS.Buy",
                    "TS.Helper",
                    "TS.Common",
                    "TS.Pay",
                    "TS.Pay.QRCode",
                    "TS.Button",
                    "TS.UserAct"
                };
                foreach (var dictionaryName in allSource)
                {
                    // A pack path into the IxdeNia assembly. For example, "TS.Buy" becomes
                    // "/IxdeNia;component/Language/ChineseStyle/TS.Buy.xaml".
                    var uri = new Uri(@"/IxdeNia;component/Language/ChineseStyle/" + dictionaryName + ".xaml",
                        UriKind.RelativeOrAbsolute);
                    // Setting Source loads the XAML at once, so a missing or malformed file throws
                    // here. That exception, like the one from a null Application.Current when no
                    // WPF application is running, ends up in the catch below.
                    Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                    {
                        Source = uri
                    });
                }

                // Runs only after every dictionary has been merged, so the JSON step starts with
                // all the XAML style resources already in place.
                LoadAllDialogStyle();
            }
            catch (Exception exception)
            {
                // Uses the same tag as the Info entry above, so a failed load shows up as an Info
                // and Error pair.
                AidedBase.LogProt?.Error("LoadBuyAidResources", exception);
            }

            // Also reached after the catch, so a failed load is still marked as done.
            _isInit = true;
        }

        /// <summary>
        /// The GA click is recorded first, and nothing catches it here. If that call throws, the
        /// exception goes to the caller and FeedBackFunc is not raised.
        /// </summary>
        internal static void FeedBack()
        {
            GAHelpers.GAOnlineServiceClicks();
            FeedBackFunc?.Invoke();
        }

        /// <summary>
        /// Follows the same order as FeedBack: the GA click first, then the host handler.
        /// </summary>
        internal static void JumpWebBuy()
        {
            GAHelpers.GAWebSiteUrlClicks();
            JumpWebBuyFunc?.Invoke();
        }

        /// <summary>
        /// The GA call comes before the event, so a failure in it stops the handler from running.
        /// </summary>
        internal static void PrivacyPolicy()
        {
            GAHelpers.GAPrivacyClicks();
            PrivacyPolicyFunc?.Invoke();
        }

        /// <summary>
        /// The host handler is the only party told about this action.
        /// </summary>
        internal static void UserRegisterSucces()
        {
            UserRegisterSuccesFunc?.Invoke();
        }

        /// <summary>
        /// As in the other action methods, the event is raised only if the GA call returns
        /// normally.
        /// </summary>
        internal static void UserAgreement()
        {
            GAHelpers.GATermsConditionsClicks();
            UserAgreementFunc?.Invoke();
        }

        /// <summary>
        ///     初始化各种语言资源;
        /// </summary>
        private static void InitLanguageResource()
        {
            // Has its own try/catch, so a failure here is logged and AppDomainInitializer still
            // goes on to load the style dictionaries.
            try
            {
                // This is a relative URI with no assembly component, so it resolves against the
                // application's own resources rather than the IxdeNia assembly.
                var reourceUrl =
                    new Uri("Language/LanguageResource/zh_CN.xaml", UriKind.RelativeOrAbsolute);
                // Added before the style dictionaries, so it has the lowest priority of the
                // dictionaries this class merges.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = reourceUrl
                });
            }
            catch (Exception exception)
            {
                AidedBase.LogProt?.Error("InitLanguageResource", exception);
            }
        }

        #region //--资源初始化, 初始化内容,需要在;

        /// <summary>
        /// Calling this runs the static constructor first, so the logger set here does not see the
        /// initial resource load, only later work such as another LoadAllDialogStyle call. To log
        /// the initial load, AidedBase.LogProt has to be assigned before this class is first
        /// touched.
        /// </summary>
        public static void InitLogger(ILogBase logBase)
        {
            //-为日志传入接口;
            AidedBase.LogProt = logBase;
        }

        /// <summary>
        /// As with InitLogger, the first call to this class through this method also triggers the
        /// resource load before the assignment.
        /// </summary>
        public static void InitGABase(IGABase ga)
        {
            //-传入GA统计;
            AidedBase.GABasePort = ga;
        }

        /// <summary>
        /// Only stores the object; nothing in this class reads RegistersPort.
        /// </summary>
        public static void InitRegisters(IRegisters register)
        {
            AidedBase.RegistersPort = register;
        }

        #endregion

        #region ++设置资源;

        /// <summary>
        /// Reads TSBuyStyleConfig.json into a StyleResource and applies it in stages: first the
        /// product name and purchase count URL, then the general window and colour settings, then
        /// the combo, minor, pay and activation loaders. Nothing stops repeated calls, and each
        /// call reads the file again and reapplies every non-empty setting.
        /// </summary>
        internal static void LoadAllDialogStyle()
        {
            EmbeddedPurchase defaultStyle = null;

            try
            {
                // Writes the same Info text as AppDomainInitializer, so the initial load logs it
                // twice.
                AidedBase.LogProt?.Info("LoadBuyAidResources");


                // If ReadJson returns null, or the Common or EmbeddedPurchases section is missing,
                // the ?. chains below pass null on instead of throwing.
                var dialogStyle = AidedBase.ReadJson<StyleResource>("TSBuyStyleConfig.json");

                // These assignments happen even when EmbeddedPurchases is absent. A file with only
                // Common still sets the product name, while BuyCountuRL becomes null, replacing
                // any earlier value.
                TSResourceResetHelper.SetProProductName(dialogStyle?.Common?.product_name);
                BuyShowCountServer.ProducterNmae = dialogStyle?.Common?.product_name;

                BuyShowCountServer.BuyCountuRL = dialogStyle?.EmbeddedPurchases?.ShowBuyUrl;

                defaultStyle = dialogStyle?.EmbeddedPurchases;

                // Without the section, no styling is applied and none of the four sub-loaders is
                // called.
                if (defaultStyle == null)
                    return;

                // String settings are skipped when null or "", which leaves the current resource
                // unchanged; a string of spaces counts as set and is passed on. The radius and
                // title height settings below are applied only when they are at least 1, so 0 or a
                // negative value leaves them alone. For example, WinCornerRadius 8 becomes
                // CornerRadius(8) on all four corners, and WinTopHeight 40 is passed to
                // SetTitleHeight as 40.
                if (!string.IsNullOrEmpty(defaultStyle.IsAcceptTerms))
                    TSResourceResetHelper.SetIsAcceptTerms(defaultStyle.IsAcceptTerms);

                //-设置 下拉框的背景色;
                if (!string.IsNullOrEmpty(defaultStyle.ComboCheckedStye))
                {
                    TSResourceResetHelper
                        .SetComboCheckedStye(defaultStyle.ComboCheckedStye);
                }

                //-窗体四个角，圆角大小;
                if (defaultStyle.WinCornerRadius >= 1)
                    TSResourceResetHelper.SetWinCornerRadius(new CornerRadius(defaultStyle.WinCornerRadius));

                //-文本框四个角,圆角大小;
                if (defaultStyle.TextboBoxCornerRadius >= 1)
                    TSResourceResetHelper.SetTextboBoxCornerRadius(new CornerRadius(defaultStyle.TextboBoxCornerRadius));

                //--控件,按钮圆角大小;
                if (defaultStyle.ButtonCornerRadius >= 1)
                    TSResourceResetHelper.SetButtonCornerRadius(new CornerRadius(defaultStyle.ButtonCornerRadius));

                //-标题头高度，可用来修改标题栏高度;
                if (defaultStyle.WinTopHeight >= 1)
                    TSResourceResetHelper.SetTitleHeight(defaultStyle.WinTopHeight);


                //-基本颜色;
                if (!string.IsNullOrEmpty(defaultStyle.Accentcolor))
                    TSResourceResetHelper.SetAccentcolor(defaultStyle.Accentcolor);

                // Every setter call shares this one try. An exception from any setter skips all
                // later settings here and all four sub-loaders.
                if (!string.IsNullOrEmpty(defaultStyle.AccentBackcolor))
                    TSResourceResetHelper.SetAccentBackcolor(defaultStyle.AccentBackcolor);

                if (!string.IsNullOrEmpty(defaultStyle.AccentcolorTwo))
                    TSResourceResetHelper.SetAccentcolorTwo(defaultStyle.AccentcolorTwo);
                if (!string.IsNullOrEmpty(defaultStyle.ErrorPrompt))
                    TSResourceResetHelper.SetErrorPrompt(defaultStyle.ErrorPrompt);
                if (!string.IsNullOrEmpty(defaultStyle.SuccesPrompt))
                    TSResourceResetHelper.SetSuccesPrompt(defaultStyle.SuccesPrompt);

                if (!string.IsNullOrEmpty(defaultStyle.OneLevelText))
                {
                    TSResourceResetHelper.SetOneLevelText(defaultStyle.OneLevelText);
                }

                if (!string.IsNullOrEmpty(defaultStyle.TwoLevelText))
                    TSResourceResetHelper.SetTwoLevelText(defaultStyle.TwoLevelText);

                if (!string.IsNullOrEmpty(defaultStyle.PromptAndIocn))
                {
                    TSResourceResetHelper.SetPromptAndIocn(defaultStyle.PromptAndIocn);
                }

                if (!string.IsNullOrEmpty(defaultStyle.BackgroundGreyVital))
                    TSResourceResetHelper.SetBackgroundGreyVital(defaultStyle.BackgroundGreyVital);
                if (!string.IsNullOrEmpty(defaultStyle.BackgroundGrey))
                    TSResourceResetHelper.SetBackgroundGrey(defaultStyle.BackgroundGrey);

                //-配置一 WIndows ，界面;
                if (!string.IsNullOrEmpty(defaultStyle.WinBorderBrush))
                    TSResourceResetHelper.SetWinBorderBrush(defaultStyle.WinBorderBrush);

                if (!string.IsNullOrEmpty(defaultStyle.WinTilteColor))
                    TSResourceResetHelper.SetWinTilteColor(defaultStyle.WinTilteColor);

                if (!string.IsNullOrEmpty(defaultStyle.WinBackGround))
                    TSResourceResetHelper.SetWinBackGround(defaultStyle.WinBackGround);
                // The config key CloseBtnColor goes to SetCloseColor. Here and in the loaders, key
                // names and setter names often differ, so follow the pairs as written when adding
                // or renaming a setting.
                if (!string.IsNullOrEmpty(defaultStyle.CloseBtnColor))
                    TSResourceResetHelper.SetCloseColor(defaultStyle.CloseBtnColor);

                if (!string.IsNullOrEmpty(defaultStyle.CloseBtnFouscColor))
                    TSResourceResetHelper.SetCloseFouscColor(defaultStyle.CloseBtnFouscColor);

                if (!string.IsNullOrEmpty(defaultStyle.CloseBtnDisableColor))
                    TSResourceResetHelper.SetCloseDisableColor(defaultStyle.CloseBtnDisableColor);

                // Each loader has its own try/catch, so a failure inside one is logged and the
                // next one still runs. Each receives the section already checked for null above.
                LoadDialogStyleCombo(defaultStyle);

                LoadDialogStyleMinor(defaultStyle);

                LoadDialogStylePay(defaultStyle);

                LoadDialogStyleActivation(defaultStyle);
            }
            catch (Exception exception)
            {
                // Catches failures from reading the JSON and from the general settings above.
                // Failures inside the four loaders are caught there and never reach this catch.
                AidedBase.LogProt?.Error("LoadBuyAidResources", exception);
            }
        }

        /// <summary>
        ///     设置下拉框 样式;
        ///     根据界面样式 配置文件;
        /// </summary>
        internal static void LoadDialogStyleCombo(EmbeddedPurchase dialogStyle)
        {
            // Each key is checked on its own, but one try spans all of them. An exception from any
            // setter skips the remaining combo settings, while LoadAllDialogStyle still goes on to
            // the next loader. A null argument throws on the first property read and is logged the
            // same way.
            try
            {
                // Keys named Combo are applied through setters named SetOrder, for example
                // ComboBorderColor through SetOrderBorderColor.
                if (!string.IsNullOrEmpty(dialogStyle.ComboBorderColor))
                    TSResourceResetHelper.SetOrderBorderColor(dialogStyle.ComboBorderColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboBorderCheckedColor))
                    TSResourceResetHelper.SetOrderBorderCheckedColor(dialogStyle.ComboBorderCheckedColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboContentBackColorStart))
                    TSResourceResetHelper.SetOrderContentBackColorStart(dialogStyle.ComboContentBackColorStart);

                if (!string.IsNullOrEmpty(dialogStyle.ComboContentBackColorEnd))
                {
                    TSResourceResetHelper.SetOrderContentBackColorEnd(dialogStyle.ComboContentBackColorEnd);
                }


                if (!string.IsNullOrEmpty(dialogStyle.ComboContentBackCheckedColorStart))
                    TSResourceResetHelper.SetOrderContentBackCheckedColorStart(
                        dialogStyle.ComboContentBackCheckedColorStart);

                if (!string.IsNullOrEmpty(dialogStyle.ComboContentBackCheckedColorEnd))
                    TSResourceResetHelper.SetOrderContentBackCheckedColorEnd(
                        dialogStyle.ComboContentBackCheckedColorEnd);

                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendLabelMinRadiuColor))
                    TSResourceResetHelper.SetOrderRecommendLabelMinRadiuColor(
                        dialogStyle.ComboRecommendLabelMinRadiuColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendLabelMinRadiuIsCheckedColor))
                    TSResourceResetHelper.SetOrderRecommendLabelMinRadiuIsCheckedColor(
                        dialogStyle.ComboRecommendLabelMinRadiuIsCheckedColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboCheckBoxBackColor))
                    TSResourceResetHelper.SetOrderCheckBoxBackColor(dialogStyle.ComboCheckBoxBackColor);

                // The Rircle keys do not map to setters of the same name: MaxRircleStart and End
                // go to SetOrderBorderBackColorOne and Two, and ComboMinRircleColor goes to Three.
                // The checked variants follow the same numbering.
                if (!string.IsNullOrEmpty(dialogStyle.ComboMaxRircleStartColor))
                    TSResourceResetHelper.SetOrderBorderBackColorOne(dialogStyle.ComboMaxRircleStartColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboMaxRircleEndColor))
                    TSResourceResetHelper.SetOrderBorderBackColorTwo(dialogStyle.ComboMaxRircleEndColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboMaxRircleStartCheckedColor))
                {
                    TSResourceResetHelper.SetOrderBorderBackCheckedColorOne(dialogStyle.ComboMaxRircleStartCheckedColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.ComboMaxRircleEndCheckedColor))
                    TSResourceResetHelper.SetOrderBorderBackCheckedColorTwo(dialogStyle.ComboMaxRircleEndCheckedColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboMinRircleColor))
                    TSResourceResetHelper.SetOrderBorderBackColorThree(dialogStyle.ComboMinRircleColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboMinRircleCheckedColor))
                    TSResourceResetHelper.SetOrderBorderBackCheckedColorThree(dialogStyle.ComboMinRircleCheckedColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboProjectionColor))
                    TSResourceResetHelper.SetOrderProjectionColor(dialogStyle.ComboProjectionColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboCheckedIocColor))
                    TSResourceResetHelper.SetOrderCheckedIocColor(dialogStyle.ComboCheckedIocColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboCheckedIocColorTwo))
                    TSResourceResetHelper.SetOrderCheckedIocColorTwo(dialogStyle.ComboCheckedIocColorTwo);

                if (!string.IsNullOrEmpty(dialogStyle.ComboCheckedIocBackColor))
                    TSResourceResetHelper.SetOrderCheckedIocBackColor(dialogStyle.ComboCheckedIocBackColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboCheckedIocBackColorTwo))
                    TSResourceResetHelper.SetOrderCheckedIocBackColorTwo(dialogStyle.ComboCheckedIocBackColorTwo);

                // The config key has Back in its name, but the setter it feeds does not.
                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendLabelBackColor))
                    TSResourceResetHelper.SetOrderRecommendLabelColor(dialogStyle.ComboRecommendLabelBackColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendLabelTitleColor))
                    TSResourceResetHelper.SetOrderRecommendLabelTitleColor(dialogStyle.ComboRecommendLabelTitleColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendTextColor))
                    TSResourceResetHelper.SetOrderRecommendTextColor(dialogStyle.ComboRecommendTextColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendTextCheckedColor))
                    TSResourceResetHelper.SetOrderRecommendTextCheckedColor(dialogStyle.ComboRecommendTextCheckedColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboNewPriceTextColor))
                    TSResourceResetHelper.SetOrderNewPriceTextColor(dialogStyle.ComboNewPriceTextColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboNewPriceTextCheckedColor))
                    TSResourceResetHelper.SetOrderNewPriceTextCheckedColor(dialogStyle.ComboNewPriceTextCheckedColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboFollowMonthTextColor))
                    TSResourceResetHelper.SetOrderFollowMonthTextColor(dialogStyle.ComboFollowMonthTextColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboFollowMonthTextCheckedColor))
                    TSResourceResetHelper.SetOrderFollowMonthTextCheckedColor(dialogStyle.ComboFollowMonthTextCheckedColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboDetailBackColor))
                    TSResourceResetHelper.SetOrderDetailBackColor(dialogStyle.ComboDetailBackColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboDetailBackCheckedColor))
                    TSResourceResetHelper.SetOrderDetailBackCheckedColor(dialogStyle.ComboDetailBackCheckedColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboLeftRightBtnBackColor))
                {
                    TSResourceResetHelper.SetOrderDetailLeftRightColor(dialogStyle.ComboLeftRightBtnBackColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.ComboLeftRightIocColor))
                    TSResourceResetHelper.SetOrderDetailLeftRightIocColor(dialogStyle.ComboLeftRightIocColor);

                // Unlike the SetOrder calls around it, this key goes to a setter named with the
                // Combo prefix.
                if (!string.IsNullOrEmpty(dialogStyle.ComboLeftRightMaskColor))
                {
                    TSResourceResetHelper.SetComboLeftRightMaskColor(dialogStyle.ComboLeftRightMaskColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.ComboDetailPageColor))
                    TSResourceResetHelper.SetOrderDetailPageColor(dialogStyle.ComboDetailPageColor);

                if (!string.IsNullOrEmpty(dialogStyle.ComboDetailPageCheckedColor))
                    TSResourceResetHelper.SetOrderDetailPageCheckedColor(dialogStyle.ComboDetailPageCheckedColor);
            }
            catch (Exception exception)
            {
                // Uses the outer method's tag, so entries from every loader look alike and only
                // the exception's stack trace shows which loader failed.
                AidedBase.LogProt?.Error("LoadBuyAidResources", exception);
            }
        }

        /// <summary>
        ///     支持，支付 相关样式;
        /// </summary>
        internal static void LoadDialogStyleMinor(EmbeddedPurchase dialogStyle)
        {
            // Covers the text box, verification code button, submit button, link, bottom text,
            // toast icon and message box button colours. As in the combo loader, one failing
            // setter skips the rest of this loader only.
            try
            {
                // TextBox keys are applied through the SetComboTextBoxPhone setters, so the same
                // five colours are set for whatever resources those setters change.
                if (!string.IsNullOrEmpty(dialogStyle.TextBoxBackColor))
                    TSResourceResetHelper.SetComboTextBoxPhoneBackColor(dialogStyle.TextBoxBackColor);

                if (!string.IsNullOrEmpty(dialogStyle.TextBoxBorderColor))
                {
                    TSResourceResetHelper.SetComboTextBoxPhoneBrushColor(dialogStyle.TextBoxBorderColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.TextBoxTextColor))
                {
                    TSResourceResetHelper.SetComboTextBoxPhoneTextColor(dialogStyle.TextBoxTextColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.TextBoxFouseColor))
                {
                    TSResourceResetHelper.SetComboTextBoxPhoneFouseColor(dialogStyle.TextBoxFouseColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.TextBoxErrorColor))
                    TSResourceResetHelper.SetComboTextBoxPhoneErrorColor(dialogStyle.TextBoxErrorColor);

                if (!string.IsNullOrEmpty(dialogStyle.BtnVerifyCodeColor))
                    TSResourceResetHelper.SetComboVerifyCodeColor(dialogStyle.BtnVerifyCodeColor);


                // SubmitBtn keys go to SetComboSubmitBtnText setters, including the icon, gradient
                // start, gradient end and focus colours.
                if (!string.IsNullOrEmpty(dialogStyle.SubmitBtnTextColor))
                    TSResourceResetHelper.SetComboSubmitBtnTextColor(dialogStyle.SubmitBtnTextColor);

                if (!string.IsNullOrEmpty(dialogStyle.SubmitBtnIocColor))
                    TSResourceResetHelper.SetComboSubmitBtnTextIocColor(dialogStyle.SubmitBtnIocColor);

                if (!string.IsNullOrEmpty(dialogStyle.SubmitBtnBackStartColor))
                {
                    TSResourceResetHelper.SetComboSubmitBtnTextBackColorStart(dialogStyle.SubmitBtnBackStartColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.SubmitBtnBackEndColor))
                    TSResourceResetHelper.SetComboSubmitBtnTextBackColorEnd(dialogStyle.SubmitBtnBackEndColor);

                if (!string.IsNullOrEmpty(dialogStyle.SubmitBtnFouseColor))
                    TSResourceResetHelper.SetComboSubmitBtnTextFouseColor(dialogStyle.SubmitBtnFouseColor);

                if (!string.IsNullOrEmpty(dialogStyle.WinLinkColor))
                    TSResourceResetHelper.SetComboHyperlinkColor(dialogStyle.WinLinkColor);


                if (!string.IsNullOrEmpty(dialogStyle.WinbottomAidedTextColor))
                    TSResourceResetHelper.SetWinButtomAidedTextColor(dialogStyle.WinbottomAidedTextColor);

                if (!string.IsNullOrEmpty(dialogStyle.ToastErrorIocBackColor))
                    TSResourceResetHelper.SetWinToastErrorIocBackColor(dialogStyle.ToastErrorIocBackColor);


                // The TextColor keys feed SetMassageText setters, and the ColorStart and ColorEnd
                // keys feed SetMassageBack setters. The left focus colour goes to a Text setter,
                // but the right focus colour goes to a Back setter.
                if (!string.IsNullOrEmpty(dialogStyle.MassageTextLeftBtnTextColor))
                    TSResourceResetHelper.SetMassageTextLeftBtnColor(dialogStyle.MassageTextLeftBtnTextColor);

                if (!string.IsNullOrEmpty(dialogStyle.MassageTextLeftBtnColorStart))
                    TSResourceResetHelper.SetMassageBackLeftBtnColorStart(dialogStyle.MassageTextLeftBtnColorStart);

                if (!string.IsNullOrEmpty(dialogStyle.MassageTextLeftBtnColorEnd))
                {
                    TSResourceResetHelper.SetMassageBackLeftBtnColorEnd(dialogStyle.MassageTextLeftBtnColorEnd);
                }

                if (!string.IsNullOrEmpty(dialogStyle.MassageTextLeftBtnFouseColor))
                {
                    TSResourceResetHelper.SetMassageTextFouseLeftBtnColor(dialogStyle.MassageTextLeftBtnFouseColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.MassageTextRightBtnTextColor))
                {
                    TSResourceResetHelper.SetMassageTextRightBtnColor(dialogStyle.MassageTextRightBtnTextColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.MassageTextRightBtnColorStart))
                    TSResourceResetHelper.SetMassageBackRightBtnColorStart(dialogStyle.MassageTextRightBtnColorStart);

                if (!string.IsNullOrEmpty(dialogStyle.MassageTextRightBtnColorEnd))
                {
                    TSResourceResetHelper.SetMassageBackRightBtnColorEnd(dialogStyle.MassageTextRightBtnColorEnd);
                }

                if (!string.IsNullOrEmpty(dialogStyle.MassageTextRightBtnFouseColor))
                    TSResourceResetHelper.SetMassageBackFouseRightBtnColor(dialogStyle.MassageTextRightBtnFouseColor);

                if (!string.IsNullOrEmpty(dialogStyle.MassageBackIsOutBuyIocnColor))
                    TSResourceResetHelper
                        .SetMassageBackIsOutBuyIocnColor(dialogStyle.MassageBackIsOutBuyIocnColor);
            }
            catch (Exception exception)
            {
                // Logged under the shared tag, as in the other loaders.
                AidedBase.LogProt?.Error("LoadBuyAidResources", exception);
            }
        }

        /// <summary>
        ///     支付页面 相关样式;
        /// </summary>
        internal static void LoadDialogStylePay(EmbeddedPurchase dialogStyle)
        {
            // Applies eight pay page colours in order, each only when non-empty, inside one try
            // like the other loaders.
            try
            {
                if (!string.IsNullOrEmpty(dialogStyle.PayComboDataBackColor))
                    TSResourceResetHelper.SetPayComboDataBackColor(dialogStyle.PayComboDataBackColor);

                if (!string.IsNullOrEmpty(dialogStyle.PayComboReturnIocColor))
                {
                    TSResourceResetHelper.SetPayComboReturnIocColor(dialogStyle.PayComboReturnIocColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.PayComboReturnIocFouseColor))
                {
                    TSResourceResetHelper.SetPayComboReturnIocFouseColor(dialogStyle.PayComboReturnIocFouseColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.PayComboWinMaskColor))
                    TSResourceResetHelper.SetPayComboWinMaskColor(dialogStyle.PayComboWinMaskColor);

                if (!string.IsNullOrEmpty(dialogStyle.PayComboQRcodeIocColor))
                    TSResourceResetHelper.SetPayComboQRcodeIocColor(dialogStyle.PayComboQRcodeIocColor);

                if (!string.IsNullOrEmpty(dialogStyle.PayComboQRcodeMaskColor))
                    TSResourceResetHelper.SetPayComboQRcodeMaskColor(dialogStyle.PayComboQRcodeMaskColor);

                // The key has IocBack in its name, but the setter it feeds has BackIoc, so match
                // them by the pairing written here.
                if (!string.IsNullOrEmpty(dialogStyle.PayComboQRcodeMaskIocBackColor))
                    TSResourceResetHelper.SetPayComboQRcodeMaskBackIocColor(dialogStyle.PayComboQRcodeMaskIocBackColor);

                if (!string.IsNullOrEmpty(dialogStyle.PayComboQRcodeMaskIocColor))
                    TSResourceResetHelper.SetPayComboQRcodeMaskIocColor(dialogStyle.PayComboQRcodeMaskIocColor);
            }
            catch (Exception exception)
            {
                // A failure here is logged and LoadAllDialogStyle still calls the activation
                // loader next.
                AidedBase.LogProt?.Error("LoadBuyAidResources", exception);
            }
        }

        /// <summary>
        ///     激活页面 相关样式;
        /// </summary>
        internal static void LoadDialogStyleActivation(EmbeddedPurchase dialogStyle)
        {
            // The last loader. The same rules apply: empty keys are skipped, and one failing
            // setter ends this loader only.
            try
            {
                if (!string.IsNullOrEmpty(dialogStyle.ActivationLoadingIocColor))
                    TSResourceResetHelper.SetActivationLoadingIocColor(dialogStyle.ActivationLoadingIocColor);

                if (!string.IsNullOrEmpty(dialogStyle.ActivationLoadingTextColor))
                    TSResourceResetHelper.SetActivationLoadingTextColor(dialogStyle.ActivationLoadingTextColor);

                if (!string.IsNullOrEmpty(dialogStyle.ActivationSuccesIocColor))
                    TSResourceResetHelper.SetActivationSuccesIocColor(dialogStyle.ActivationSuccesIocColor);

                if (!string.IsNullOrEmpty(dialogStyle.ActivationSuccesTextColor))
                    TSResourceResetHelper.SetActivationSuccesTextColor(dialogStyle.ActivationSuccesTextColor);

                if (!string.IsNullOrEmpty(dialogStyle.ActivationFailedIocColor))
                    TSResourceResetHelper.SetActivationFailedIocColor(dialogStyle.ActivationFailedIocColor);

                if (!string.IsNullOrEmpty(dialogStyle.ActivationFailedTextColor))
                    TSResourceResetHelper.SetActivationFailedTextColor(dialogStyle.ActivationFailedTextColor);

                // The ActivationCopy keys feed SetCopySucces setters, which have no Activation
                // prefix.
                if (!string.IsNullOrEmpty(dialogStyle.ActivationCopySuccesIocColor))
                    TSResourceResetHelper.SetCopySuccesIocColor(dialogStyle.ActivationCopySuccesIocColor);

                if (!string.IsNullOrEmpty(dialogStyle.ActivationCopySucMesBackColor))
                    TSResourceResetHelper.SetCopySuccesBackGroundColor(dialogStyle.ActivationCopySucMesBackColor);

                if (!string.IsNullOrEmpty(dialogStyle.ActivationCopySucMessBorderInnyColor))
                    TSResourceResetHelper
                        .SetCopySuccesBorderInnyColor(dialogStyle.ActivationCopySucMessBorderInnyColor);

                if (!string.IsNullOrEmpty(dialogStyle.ActivationCopyTextColor))
                    TSResourceResetHelper.SetCopySuccesTextColor(dialogStyle.ActivationCopyTextColor);

                // The order and register keys feed SetActivationPage setters; the code text key
                // calls SetActivationPageRegisterCodeTexColor as spelled.
                if (!string.IsNullOrEmpty(dialogStyle.ActivationOrderBorderColor))
                {
                    TSResourceResetHelper
                        .SetActivationPageOrderBorderColor(dialogStyle.ActivationOrderBorderColor);
                }

                if (!string.IsNullOrEmpty(dialogStyle.ActivationOrderBackColor))
                    TSResourceResetHelper.SetActivationPageOrderBackColor(dialogStyle.ActivationOrderBackColor);

                if (!string.IsNullOrEmpty(dialogStyle.ActivationRegisterEmailTextColor))
                    TSResourceResetHelper
                        .SetActivationPageRegisterEmailTextColor(dialogStyle.ActivationRegisterEmailTextColor);

                if (!string.IsNullOrEmpty(dialogStyle.ActivationRegisterCodeTextColor))
                    TSResourceResetHelper
                        .SetActivationPageRegisterCodeTexColor(dialogStyle.ActivationRegisterCodeTextColor);
            }
            catch (Exception exception)
            {
                // Every failure ends up logged here rather than thrown, so a caller of
                // LoadAllDialogStyle cannot tell from a return value or an exception whether
                // styling failed.
                AidedBase.LogProt?.Error("LoadBuyAidResources", exception);
            }
        }

        #endregion
    }
}
