/*
 * Holds process-wide appearance settings and pushes color choices into shared resources through
 * AidedBase. The banner object, banner image, font family, three corner radii and title height sit
 * in static properties with private setters, so other code in the assembly can read them but only
 * the methods here change them. Most color setters turn a color string into a value with
 * AidedBase.GetStrColor or AidedBase.GetColorBrush and pass it to AidedBase.ResetResource under
 * one fixed key. All state is static and the last write to a key wins, so SetAccentcolor, which
 * writes one color to many keys, must run before any single-key setter whose value is meant to
 * survive.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using IxdeNia.Helpers.Context;

namespace IxdeNia.Helpers
{
    /// <summary>
    /// Every member is static, so an instance of this class carries no state of its own; every
    /// value set here is shared by all callers in the process.
    /// </summary>
    public class TSResourceResetHelper
    {
        #region 属性

        /// <summary>
        /// 最小的产品线Pid
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetProductMinPid(int minpid)
        {
            // The steps run in a fixed order: reset first, then store the new minimum, then
            // InitData. Because the assignment comes before InitData, anything InitData reads from
            // ProductMinPid already holds minpid. GripDataReset catches its own exceptions, so a
            // failure there does not skip the remaining two steps.
            GripDataReset();
            AidedBase.ProductMinPid = minpid;
            AidedBase.InitData();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GripDataReset()
        {
            try
            {
                GAHelpers._isFirstStrat = true;
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error("GripDataReset error:", ex);
            }
        }
        /// <summary>
        /// Typed as object, so any value is stored as passed, with no type check, and null is
        /// accepted. The value stays null until SetOrderPriceWinBanner runs, so readers must handle
        /// null.
        /// </summary>
        internal static object OrderPriceWinBanner { get; private set; } = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetOrderPriceWinBanner(object banner)
        {
            OrderPriceWinBanner = banner;
        }
        /// <summary>
        /// Null until SetWinBannerIoc is called; the setter stores the passed image as given, null
        /// included.
        /// </summary>
        internal static ImageSource WinBannerIoc { get; private set; } = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetWinBannerIoc(ImageSource banner)
        {
            WinBannerIoc = banner;
        }

        /// <summary>
        /// Built once from a fixed family-name string when the class is first used, so it is
        /// non-null by default and SetWinFontFamily applies it to windows until SetFontFamily
        /// replaces it.
        /// </summary>
        internal static FontFamily WinFontFamily { get; private set; } = new FontFamily("DEFAULT_FONT_FAMILY");

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetFontFamily(FontFamily family)
        {
            // Passing null here is allowed and turns off font application: SetWinFontFamily then
            // leaves each window's own font untouched.
            WinFontFamily = family;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWinFontFamily(Window win)
        {
            // The null check is what makes SetFontFamily(null) mean "keep the window's font". win
            // itself is not checked, so a null window throws NullReferenceException whenever a
            // family is set.
            if (WinFontFamily != null)
            {
                win.FontFamily = WinFontFamily;
            }
        }

        /// <summary>
        /// The single-argument CornerRadius constructor gives all four corners the same radius, so
        /// the default is 5 on every corner. The window, text box and button radii below are
        /// separate values with the same default; changing one leaves the other two as they are.
        /// </summary>
        internal static CornerRadius WinCornerRadius { get; private set; } = new CornerRadius(5);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWinCornerRadius(CornerRadius radius)
        {
            WinCornerRadius = radius;
        }

        internal static CornerRadius TextboBoxCornerRadius { get; private set; } = new CornerRadius(5);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextboBoxCornerRadius(CornerRadius radius)
        {
            TextboBoxCornerRadius = radius;
        }

        internal static CornerRadius ButtonCornerRadius { get; private set; } = new CornerRadius(5);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonCornerRadius(CornerRadius radius)
        {
            ButtonCornerRadius = radius;
        }


        /// <summary>
        /// Defaults to 44. SetTitleHeight stores any double as given, with no range check, so zero,
        /// negative values or NaN pass through unchanged.
        /// </summary>
        internal static double TitleHeight { get; private set; } = 44;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTitleHeight(double height)
        {
            TitleHeight = height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProProductName(string name = "Peldabex")
        {
            AidedBase.ResetResource("ProProductName", name);
        }

        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboCheckedStye(string text)
        {
            // bool.TryParse accepts "true" or "false" in any letter case, with surrounding
            // whitespace, so " TRUE " sets true. Null, empty, "1" or "yes" fail the parse, and
            // ComboIsCheckedType then keeps its previous value with no error reported.
            if (bool.TryParse(text, out var value))
            {
                AidedBase.ComboIsCheckedType = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsAcceptTerms(string text)
        {
            // Same parsing rule as SetComboCheckedStye: only a true or false string changes
            // AcceptTerms, and any other text leaves it as it was.
            if (bool.TryParse(text, out var value))
            {
                AidedBase.AcceptTerms = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAccentcolor(string color)
        {
            // The color string is converted once and the same value goes to every key below, so
            // all of them match exactly. Several of these keys are also written by single-key
            // setters further down. Whichever call runs last decides the value of such a key.
            var thecolor = AidedBase.GetStrColor(color);
            // This key has no AddProPage_ prefix. SetAccentBackcolor writes
            // "AccentcolorBackStrColor", which is a different key from the
            // "AddProPage_AccentcolorBackStrColor" written below, so neither call changes the
            // other's key.
            AidedBase.ResetResource("AccentcolorStrColor", thecolor);
            // These two gradient keys are the same ones SetOrderContentBackCheckedColorStart and
            // SetOrderContentBackCheckedColorEnd write, and both paths use GetStrColor. The
            // unchecked Start and End keys are not touched here.
            AidedBase.ResetResource("AddProPage_OrderContentBackCheckedColor_Start", thecolor);
            AidedBase.ResetResource("AddProPage_OrderContentBackCheckedColor_End", thecolor);
            // Shared with SetOrderCheckBoxBackColor, which overrides this value only if it is
            // called afterwards.
            AidedBase.ResetResource("AddProPage_CheckBoxBackColor", thecolor);
            // The two order border backgrounds are derived from the accent through
            // ColorAddTransparency, with the opacity passed as a hex alpha ("99" = 0.60 here, "54"
            // = 0.33 next line). SetOrderBorderBackColorOne and Two overwrite these derived values
            // if they are called later.
            AidedBase.ResetResource("AddProPage_OrderBorderBackColorOne", AidedBase.ColorAddTransparency(thecolor, "99"));
            AidedBase.ResetResource("AddProPage_OrderBorderBackColorTwo", AidedBase.ColorAddTransparency(thecolor, "54"));
            // Shared with SetOrderProjectionColor; calling SetAccentcolor again later replaces a
            // color set there.
            AidedBase.ResetResource("AddProPage_OrderProjectionColor", thecolor);
            // This key and the next one are also written by SetComboSubmitBtnTextBackColorStart
            // and SetComboSubmitBtnTextBackColorEnd. Here both get the plain accent value, with no
            // transparency applied, unlike the two order border keys above.
            AidedBase.ResetResource("AddProPage_AccentcolorBackStrColor", thecolor);
            AidedBase.ResetResource("AddProPage_AccentcolorTransparency60Brush", thecolor);
            // Only the right button's gradient follows the accent; the left button's Start and End
            // keys are set only by their own setters.
            AidedBase.ResetResource("AddProPage_MassageBackRightBtnColor_Start", thecolor);
            AidedBase.ResetResource("AddProPage_MassageBackRightBtnColor_End", thecolor);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAccentBackcolor(string color)
        {
            // Writes the unprefixed back-color key; see the note in SetAccentcolor on how it
            // differs from the AddProPage_ key with a similar name.
            AidedBase.ResetResource("AccentcolorBackStrColor", AidedBase.GetStrColor(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAccentcolorTwo(string color)
        {
            // A separate key that SetAccentcolor never writes, so changing the main accent does
            // not update this second accent color.
            AidedBase.ResetResource("AccentcolorStrColorTwo", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetErrorPrompt(string color)
        {
            // The error and success prompt colors and the text level colors below all go through
            // GetStrColor, like the accent keys. Each writes exactly one key.
            AidedBase.ResetResource("AddProPage_ErrorPrompt", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSuccesPrompt(string color)
        {
            AidedBase.ResetResource("AddProPage_SuccesPrompt", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOneLevelText(string color)
        {
            AidedBase.ResetResource("AddProPage_OneLevelText", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTwoLevelText(string color)
        {
            AidedBase.ResetResource("AddProPage_TwoLevelText", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPromptAndIocn(string color)
        {
            AidedBase.ResetResource("AddProPage_PromptAndIocn_Color", AidedBase.GetStrColor(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundGreyVital(string color)
        {
            AidedBase.ResetResource("BackgroundGrey_Vital", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundGrey(string color)
        {
            AidedBase.ResetResource("BackgroundGreyStrColor", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWinTilteColor(string color)
        {
            // From here on, most window and order setters convert with GetColorBrush instead of
            // GetStrColor. A key's converter should stay the same wherever that key is written,
            // because the two helpers produce different values for ResetResource to store.
            AidedBase.ResetResource("AddProPage_TilteText_Color", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWinBorderBrush(string color)
        {
            // The key string, with its doubled AddProPage_ prefix, is passed exactly as written;
            // any change to its spelling makes ResetResource receive a different key.
            AidedBase.ResetResource("AddProPage_AddProPage_BorderBrush_Color", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWinBackGround(string color)
        {
            AidedBase.ResetResource("AddProPage_BackGround_Color", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCloseColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProCloseBtn_Color", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCloseFouscColor(string color)
        {
            // Close button colors are three separate keys: normal, focus and disabled. Setting one
            // does not derive or change the others.
            AidedBase.ResetResource("AddProPage_AddProFouscBtn_Color", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCloseDisableColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProDisableBtn_Color", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderBorderColor(string color)
        {
            // Normal and checked border colors are independent keys. A theme that sets only one of
            // them keeps the previous value for the other.
            AidedBase.ResetResource("AddProPage_OrderBorderColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderBorderCheckedColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderBorderCheckedColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderContentBackColorStart(string color)
        {
            // The unchecked gradient Start and End are separate keys with no link to each other,
            // so setting only Start leaves End at its earlier value.
            AidedBase.ResetResource("AddProPage_OrderContentBackColor_Start", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderContentBackColorEnd(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderContentBackColor_End", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderContentBackCheckedColorStart(string color)
        {
            // Writes the same key as SetAccentcolor does. The checked gradient therefore follows
            // the accent only until one of these two setters is called afterwards.
            AidedBase.ResetResource("AddProPage_OrderContentBackCheckedColor_Start", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderContentBackCheckedColorEnd(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderContentBackCheckedColor_End", AidedBase.GetStrColor(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderRecommendLabelMinRadiuColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderRecommendLabelMinRadiuColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderRecommendLabelMinRadiuIsCheckedColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderRecommendLabelMinRadiuIsCheckedColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderCheckBoxBackColor(string color)
        {
            // Same key and same converter as the check box line in SetAccentcolor.
            AidedBase.ResetResource("AddProPage_CheckBoxBackColor", AidedBase.GetStrColor(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderBorderBackColorOne(string color)
        {
            // Unlike SetAccentcolor, which writes this key with a transparency added to the
            // accent, this setter stores the converted color exactly as given.
            AidedBase.ResetResource("AddProPage_OrderBorderBackColorOne", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderBorderBackColorTwo(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderBorderBackColorTwo", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderBorderBackCheckedColorOne(string color)
        {
            // The checked One and Two background keys are never written by SetAccentcolor, so they
            // only change through these two setters.
            AidedBase.ResetResource("AddProPage_OrderBorderBackCheckedColorOne", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderBorderBackCheckedColorTwo(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderBorderBackCheckedColorTwo", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderBorderBackColorThree(string color)
        {
            // The Three variants, normal and checked, use GetColorBrush, while One and Two use
            // GetStrColor. Keep that split if values are moved between them.
            AidedBase.ResetResource("AddProPage_OrderBorderBackColorThree", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderBorderBackCheckedColorThree(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderBorderBackCheckedColorThree", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderProjectionColor(string color)
        {
            // Also written by SetAccentcolor with the plain accent color, so call order decides
            // which value remains.
            AidedBase.ResetResource("AddProPage_OrderProjectionColor", AidedBase.GetStrColor(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderCheckedIocColor(string color)
        {
            // The checked icon color and its background each come in a first and a "Two" variant.
            // All four are independent keys and all four use GetColorBrush.
            AidedBase.ResetResource("AddProPage_OrderCheckedIocColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderCheckedIocColorTwo(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderCheckedIocColorTwo", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderCheckedIocBackColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderCheckedIocBackColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderCheckedIocBackColorTwo(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderCheckedIocBackColorTwo", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderRecommendLabelColor(string color)
        {
            // The recommend label, its title and its text colors are separate keys. The text has
            // normal and checked variants, and the label and title do not.
            AidedBase.ResetResource("AddProPage_OrderRecommendLabelColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderRecommendLabelTitleColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderRecommendLabelTitleColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderRecommendTextColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderRecommendTextColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderRecommendTextCheckedColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderRecommendTextCheckedColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderNewPriceTextColor(string color)
        {
            // Price and follow-month texts each have a normal and a checked color. The checked
            // value does not fall back to the normal one, so both must be set for a consistent
            // look.
            AidedBase.ResetResource("AddProPage_OrderNewPriceTextColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderNewPriceTextCheckedColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderNewPriceTextCheckedColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderFollowMonthTextColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderFollowMonthTextColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderFollowMonthTextCheckedColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderFollowMonthTextCheckedColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderDetailBackColor(string color)
        {
            // The detail back, side and side-icon colors are separate brush keys with no
            // dependence between them.
            AidedBase.ResetResource("AddProPage_OrderDetailBackColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderDetailBackCheckedColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderDetailBackCheckedColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderDetailLeftRightColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderDetailLeftRightColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderDetailLeftRightIocColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderDetailLeftRightIocColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboLeftRightMaskColor(string color)
        {
            // One of the few keys in this group converted with GetStrColor instead of
            // GetColorBrush.
            AidedBase.ResetResource("AddProPage_AddProComboLeftRightMaskColor", AidedBase.GetStrColor(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderDetailPageColor(string color)
        {
            // Page indicator colors come in normal and checked variants as separate keys.
            AidedBase.ResetResource("AddProPage_OrderDetailPageColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOrderDetailPageCheckedColor(string color)
        {
            AidedBase.ResetResource("AddProPage_OrderDetailPageCheckedColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboTextBoxPhoneBackColor(string color)
        {
            // The phone text box has five colors: back, brush, text, focus and error. Each is a
            // separate brush key, so an error or focus color is not derived from the normal one.
            AidedBase.ResetResource("AddProPage_AddProComboTextBoxPhoneBackColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboTextBoxPhoneBrushColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProComboTextBoxPhoneBrushColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboTextBoxPhoneTextColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProComboTextBoxPhoneTextColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboTextBoxPhoneFouseColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProComboTextBoxPhoneFouseColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboTextBoxPhoneErrorColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProComboTextBoxPhoneErrorColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboVerifyCodeColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProComboVerifyCodeColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboSubmitBtnTextColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProComboSubmitBtnTextColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboSubmitBtnTextBackColorStart(string color)
        {
            // Despite its name, this setter writes the AddProPage_AccentcolorBackStrColor key, the
            // same key SetAccentcolor writes. A later SetAccentcolor call therefore resets the
            // submit button's gradient start.
            AidedBase.ResetResource("AddProPage_AccentcolorBackStrColor", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboSubmitBtnTextBackColorEnd(string color)
        {
            // Writes the AddProPage_AccentcolorTransparency60Brush key through GetStrColor, the
            // same converter SetAccentcolor uses for it. This key is the submit button's gradient
            // end.
            AidedBase.ResetResource("AddProPage_AccentcolorTransparency60Brush", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboSubmitBtnTextFouseColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProComboSubmitBtnTextFouseColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboSubmitBtnTextIocColor(string color)
        {
            // Uses GetStrColor, while the other submit button setters around it use GetColorBrush.
            AidedBase.ResetResource("AddProPage_AddProComboSubmitBtnTextIocColor", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboHyperlinkColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProComboHyperlinkColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWinButtomAidedTextColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProWinButtomAidedTextColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWinToastErrorIocBackColor(string color)
        {
            AidedBase.ResetResource("AddProPage_AddProWinToastErrorIocBackColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMassageTextLeftBtnColor(string color)
        {
            // The message dialog buttons have separate text, gradient and focus keys. Focus colors
            // are set only for the left button's text and the right button's background.
            AidedBase.ResetResource("AddProPage_MassageTextLeftBtnColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMassageTextRightBtnColor(string color)
        {
            AidedBase.ResetResource("AddProPage_MassageTextRightBtnColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMassageBackLeftBtnColorStart(string color)
        {
            AidedBase.ResetResource("AddProPage_MassageBackLeftBtnColor_Start", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMassageBackLeftBtnColorEnd(string color)
        {
            AidedBase.ResetResource("AddProPage_MassageBackLeftBtnColor_End", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMassageBackRightBtnColorStart(string color)
        {
            // This right-button gradient pair is also written by SetAccentcolor; the left pair
            // above is not.
            AidedBase.ResetResource("AddProPage_MassageBackRightBtnColor_Start", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMassageBackRightBtnColorEnd(string color)
        {
            AidedBase.ResetResource("AddProPage_MassageBackRightBtnColor_End", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMassageTextFouseLeftBtnColor(string color)
        {
            AidedBase.ResetResource("AddProPage_MassageTextFouseLeftBtnColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMassageBackFouseRightBtnColor(string color)
        {
            AidedBase.ResetResource("AddProPage_MassageBackFouseRightBtnColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMassageBackIsOutBuyIocnColor(string color)
        {
            AidedBase.ResetResource("AddProPage_MassageBackIsOutBuyIocnColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPayComboDataBackColor(string color)
        {
            // Pay page colors for back, return icon, mask and QR code parts; each key is written
            // only by its own setter here.
            AidedBase.ResetResource("AddProPage_PayComboDataBackColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPayComboReturnIocColor(string color)
        {
            AidedBase.ResetResource("AddProPage_PayComboReturnIocColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPayComboReturnIocFouseColor(string color)
        {
            AidedBase.ResetResource("AddProPage_PayComboReturnIocFouseColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPayComboWinMaskColor(string color)
        {
            AidedBase.ResetResource("AddProPage_PayComboWinMaskColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPayComboQRcodeIocColor(string color)
        {
            AidedBase.ResetResource("AddProPage_PayComboQRcodeIocColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPayComboQRcodeMaskColor(string color)
        {
            AidedBase.ResetResource("AddProPage_PayComboQRcodeMaskColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPayComboQRcodeMaskBackIocColor(string color)
        {
            AidedBase.ResetResource("AddProPage_PayComboQRcodeMaskBackIocColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPayComboQRcodeMaskIocColor(string color)
        {
            AidedBase.ResetResource("AddProPage_PayComboQRcodeMaskIocColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivationLoadingIocColor(string color)
        {
            // Loading, success and failed states each have separate icon and text keys, and no
            // state's colors are derived from another's.
            AidedBase.ResetResource("AddProPage_ActivationLoadingIocColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivationLoadingTextColor(string color)
        {
            AidedBase.ResetResource("AddProPage_ActivationLoadingTextColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivationSuccesIocColor(string color)
        {
            AidedBase.ResetResource("AddProPage_ActivationSuccesIocColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivationSuccesTextColor(string color)
        {
            AidedBase.ResetResource("AddProPage_ActivationSuccesTextColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivationFailedIocColor(string color)
        {
            // The failed-state keys contain a doubled underscore after AddProPage. They are passed
            // exactly as written, so the spelling must be kept character for character.
            AidedBase.ResetResource("AddProPage__ActivationFailedIocColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivationFailedTextColor(string color)
        {
            AidedBase.ResetResource("AddProPage__ActivationFailedTextColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCopySuccesIocColor(string color)
        {
            // The copy success toast has separate icon, background, inner border and text keys.
            AidedBase.ResetResource("AddProPage_CopySuccesIocColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCopySuccesBackGroundColor(string color)
        {
            AidedBase.ResetResource("AddProPage_CopySuccesBackGroundColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCopySuccesBorderInnyColor(string color)
        {
            // Uses GetStrColor, while the other copy success setters use GetColorBrush.
            AidedBase.ResetResource("AddProPage_CopySuccesBorderInnyColor", AidedBase.GetStrColor(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCopySuccesTextColor(string color)
        {
            AidedBase.ResetResource("AddProPage_CopySuccesTextColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivationPageOrderBorderColor(string color)
        {
            // The activation page's order border and back colors are separate from the order card
            // keys above; setting those does not change these.
            AidedBase.ResetResource("AddProPage_ActivationPageOrderBorderColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivationPageOrderBackColor(string color)
        {
            AidedBase.ResetResource("AddProPage_ActivationPageOrderBackColor", AidedBase.GetColorBrush(color));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivationPageRegisterEmailTextColor(string color)
        {
            AidedBase.ResetResource("AddProPage_ActivationPageRegisterEmailTextColor", AidedBase.GetColorBrush(color));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivationPageRegisterCodeTexColor(string color)
        {
            // The email text and code text colors on the activation page are independent keys, so
            // both must be set to restyle them together.
            AidedBase.ResetResource("AddProPage_ActivationPageRegisterCodeTexColor", AidedBase.GetColorBrush(color));
        }
    }
}
