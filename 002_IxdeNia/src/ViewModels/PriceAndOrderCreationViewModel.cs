/*
 * Backs the purchase window. It loads product combos in the background and pages them three at a
 * time by sliding a left margin. It validates the phone number, SMS code and discount code,
 * requests an SMS code with a 60-second countdown, and submits the order. The constructor runs
 * InitProduct, which fills GetProductCombos and ProductPageNum and sets _maxPage and
 * _productListLenght for the paging methods; _currentPage counts pages from 1 while
 * CurrentListPage counts from 0. Server calls run on worker tasks, which post their results back
 * through the application dispatcher and turn server status codes into resource strings.
 * SubmitVerifyCodeRules accepts a code only after FetchVerifyCode has set
 * AidedBase.IsClickVerifyCode, and DestroyResource stops the countdown timer on close, on a
 * successful order and on a failed code request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Timers;
using IxdeNia.Helpers.Context;
using IxdeNia.Helpers;
using IxdeNia.Services;
using System.Windows.Controls;
using System.Threading;
using System.Threading.Tasks;
using IxdeNia.Models;

namespace IxdeNia.ViewModels
{
    /// <summary>
    /// Each property setter below stores the value and then raises OnPropertyChanged with the
    /// property name, without comparing against the old value, so assigning an equal value still
    /// notifies bindings.
    /// </summary>
    public class PriceAndOrderCreationViewModel : ContextBase
    {
        /// <summary>
        /// 验证码倒计时 定时器
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// 线程取消条件
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// 是否是第一页
        /// </summary>
        private bool _isFristPage=false;
        /// <summary>
        /// 是切换listpage
        /// </summary>
        private bool _isSelectedPage = false;
        /// <summary>
        /// 订单距离边框的边距
        /// </summary>
        private readonly int _marginNumber = 135;
        /// <summary>
        /// 商品个数
        /// </summary>
        private int _productListLenght;
        /// <summary>
        /// 最大的翻页页数
        /// </summary>
        private int _maxPage;
        /// <summary>
        /// 当前所在页数
        /// </summary>
        private int _currentPage = 1;

        /// <summary>
        /// Loading starts at construction, so CurrentModeType is already Loading by the time the
        /// view reads it.
        /// </summary>
        public PriceAndOrderCreationViewModel()
        {
            InitProduct();
        }

        public double _titleHeight => TSResourceResetHelper.TitleHeight;

        public int OrderCornerRadius => 5;

        /// <summary>
        /// CornerRadius takes topLeft, topRight, bottomRight and bottomLeft in that order. The
        /// image therefore gets the window's top-left radius, square right corners, and a
        /// bottom-left corner that uses the window's bottom-right radius.
        /// </summary>
        public CornerRadius ImageCornerRadius => new CornerRadius(TSResourceResetHelper.WinCornerRadius.TopLeft, 0, 0, TSResourceResetHelper.WinCornerRadius.BottomRight);

        /// <summary>
        /// The mask uses the window's own corner radius so it covers the window shape exactly.
        /// </summary>
        public CornerRadius MaskCornerRadius => TSResourceResetHelper.WinCornerRadius;
        /// <summary>
        /// 是否显示测试字样
        /// </summary>
        public bool IsTestShowText => AidedBase.ApiIsTest;

        /// <summary>
        /// True only when the banner resource exists, so the image area can be hidden without a
        /// banner.
        /// </summary>
        public bool ImageControl => TSResourceResetHelper.OrderPriceWinBanner != null;
        /// <summary>
        /// 接受协议
        /// </summary>
        private bool _isAcceptTerms = AidedBase.AcceptTerms;

        /// <summary>
        /// Every assignment records an analytics select or deselect event, including a repeat of
        /// the current value and the assignment SubmitBuyInformation makes after the terms dialog
        /// is confirmed.
        /// </summary>
        public bool IsAcceptTerms
        {
            get { return _isAcceptTerms; }
            set
            {
                if (value)
                {
                    GAHelpers.GASelectPrivacy();
                }
                else
                {
                    GAHelpers.GADeselectPrivacy();
                }
                _isAcceptTerms = value;
                OnPropertyChanged("IsAcceptTerms");
            }
        }
        /// <summary>
        /// 是否选中了指定类型
        /// </summary>
        private bool _isComboCheckedType = AidedBase.ComboIsCheckedType;

        public bool IsComboCheckedType
        {
            get { return _isComboCheckedType; }
            set
            {
                _isComboCheckedType = value;
                OnPropertyChanged(nameof(IsComboCheckedType));
            }
        }
        /// <summary>
        /// 当前状态类型
        /// </summary>
        private ToastType _currentModeType;

        public ToastType CurrentModeType
        {
            get { return _currentModeType; }
            set { _currentModeType = value; OnPropertyChanged("CurrentModeType"); }
        }

        /// <summary>
        /// 手机提示消息
        /// </summary>
        private string _phoneErrorMes = Application.Current.TryFindResource("LPerror").ToString();

        public string PhoneErrorMes
        {
            get => _phoneErrorMes;
            set { _phoneErrorMes = value; OnPropertyChanged("PhoneErrorMes"); }
        }
        /// <summary>
        /// 手机是否通过检测
        /// </summary>
        private bool _isPhoneTrue = false;

        public bool IsPhoneTrue
        {
            get { return _isPhoneTrue; }
            set
            {
                _isPhoneTrue = value;
                OnPropertyChanged(nameof(IsPhoneTrue));
            }
        }

        /// <summary>
        /// 是否成功验证码
        /// </summary>
        private bool _isVerifyCodeSuccess = true;

        /// <summary>
        /// Starts true so no code error is shown before the user has typed anything.
        /// </summary>
        public bool IsVerifyCodeSuccess
        {
            get => _isVerifyCodeSuccess;
            set
            {
                _isVerifyCodeSuccess = value; OnPropertyChanged("IsVerifyCodeSuccess");
            }
        }
        /// <summary>
        /// 获取验证码按钮
        /// </summary>
        private bool _isVerifyCodeBtn = false;

        /// <summary>
        /// True while the countdown runs; the timer reaching 0 or a failed request turns it off.
        /// </summary>
        public bool IsVerifyCodeBtn
        {
            get { return _isVerifyCodeBtn; }
            set
            {
                _isVerifyCodeBtn = value;
                OnPropertyChanged(nameof(IsVerifyCodeBtn));
            }
        }
        /// <summary>
        /// 剩余发送验证码时间
        /// </summary>
        private int _isVerifyCodeTime = 0;

        /// <summary>
        /// Seconds left on the SMS countdown: FetchPhoneVerifyCode sets it to 60, and each timer
        /// tick lowers it by one until it reaches 0.
        /// </summary>
        public int IsVerifyCodeTime
        {
            get => _isVerifyCodeTime;
            set
            {
                _isVerifyCodeTime = value; OnPropertyChanged("IsVerifyCodeTime");
            }
        }
        /// <summary>
        /// 验证码提示消息
        /// </summary>
        private string _verifyCodeErrorMes = Application.Current.TryFindResource("VerifyCodeerror").ToString();

        public string VerifyCodeErrorMes
        {
            get => _verifyCodeErrorMes;
            set
            {
                _verifyCodeErrorMes = value; OnPropertyChanged("VerifyCodeErrorMes");
            }
        }
        /// <summary>
        /// 是否有优惠码
        /// </summary>
        private bool _isRebateCode;

        public bool IsRebateCode
        {
            get => _isRebateCode;
            set
            {
                _isRebateCode = value; OnPropertyChanged("IsRebateCode");
            }
        }

        /// <summary>
        /// 提交错误消息
        /// </summary>
        private string _submitErrorMes;

        public string SubmitErrorMes
        {
            get => _submitErrorMes;
            set
            {
                _submitErrorMes = value; OnPropertyChanged("SubmitErrorMes");
            }
        }
        /// <summary>
        /// 是否有提交错误
        /// </summary>
        private bool _isSubmitError;

        public bool IsSubmitError
        {
            get => _isSubmitError;
            set
            {
                _isSubmitError = value; OnPropertyChanged("IsSubmitError");
            }
        }

        /// <summary>
        /// Set together with IsSubmitError by IsDiscountCodeRules, but focusing the discount box
        /// clears only IsSubmitError, so this flag stays until the next discount check.
        /// </summary>
        private bool _isDiscountCodeError = false;

        public bool IsDiscountCodeError
        {
            get { return _isDiscountCodeError; }
            set
            {
                _isDiscountCodeError = value;
                OnPropertyChanged(nameof(IsDiscountCodeError));
            }
        }
        /// <summary>
        /// 提交按钮状态
        /// </summary>
        private bool _isSubmitIoc;

        /// <summary>
        /// True while an order request is in flight; every server failure path sets it back to
        /// false.
        /// </summary>
        public bool IsSubmitIoc
        {
            get => _isSubmitIoc;
            set
            {
                _isSubmitIoc = value; OnPropertyChanged("IsSubmitIoc");
            }
        }
        /// <summary>
        /// 下单遮罩层是否出现
        /// </summary>
        private bool _isWinMaskShow = false;

        /// <summary>
        /// Shown only while the terms dialog opened by SubmitBuyInformation is up.
        /// </summary>
        public bool IsWinMaskShow
        {
            get { return _isWinMaskShow; }
            set { _isWinMaskShow = value; OnPropertyChanged(nameof(IsWinMaskShow)); }
        }

        /// <summary>
        /// Left margin of the product strip, starting from AidedBase.CurrentGoodsMargin. The page
        /// slides change it by multiples of _marginNumber; the right slide subtracts and the left
        /// slide adds.
        /// </summary>
        private Thickness _currentMargin = AidedBase.CurrentGoodsMargin;

        public Thickness CurrentMargin
        {
            get => _currentMargin;
            set
            {
                _currentMargin = value; OnPropertyChanged("CurrentMargin");
            }
        }
        /// <summary>
        /// 当前所在列表页
        /// </summary>
        private int _currentListPage = AidedBase.CurrentGoodsPage;

        /// <summary>
        /// Zero-based page index, always set to _currentPage - 1 at the end of a slide.
        /// </summary>
        public int CurrentListPage
        {
            get => _currentListPage;
            set { _currentListPage = value; OnPropertyChanged("CurrentListPage"); }
        }
        /// <summary>
        /// Cleared when a slide starts and set again when its animation task ends, so arrows can't
        /// start a second slide mid-animation.
        /// </summary>
        private bool _listPageBtnIsEnabled = true;
        /// <summary>
        /// 切换按钮的启用状态
        /// </summary>
        public bool ListPageBtnIsEnabled
        {
            get { return _listPageBtnIsEnabled; }
            set
            {
                _listPageBtnIsEnabled = value;
                OnPropertyChanged(nameof(ListPageBtnIsEnabled));
            }
        }
        /// <summary>
        /// Left arrow visibility; it is hidden on page 1.
        /// </summary>
        private bool _isLeftSwitch = false;

        public bool IsLeftSwitch
        {
            get { return _isLeftSwitch; }
            set
            {
                _isLeftSwitch = value;
                OnPropertyChanged(nameof(IsLeftSwitch));
            }
        }
        /// <summary>
        /// Right arrow visibility; InitProduct shows it only when there is more than one page, and
        /// reaching _maxPage hides it.
        /// </summary>
        private bool _isRightSwitch = false;

        public bool IsRightSwitch
        {
            get { return _isRightSwitch; }
            set
            {
                _isRightSwitch = value;
                OnPropertyChanged(nameof(IsRightSwitch));
            }
        }
        /// <summary>
        /// False from the moment a code is requested until the server answers, then true again
        /// whether the request succeeded or failed.
        /// </summary>
        private bool _isEnabledVerifyCode = true;
        /// <summary>
        /// 验证码获取按钮的启用状态
        /// </summary>
        public bool IsEnabledVerifyCode
        {
            get { return _isEnabledVerifyCode; }
            set
            {
                _isEnabledVerifyCode = value;
                OnPropertyChanged(nameof(IsEnabledVerifyCode));
            }
        }
        /// <summary>
        /// Turned on only at the end of InitProduct's task, once the products are published.
        /// </summary>
        private bool _isEnabledSubmitBtn = false;

        public bool IsEnabledSubmitBtn
        {
            get { return _isEnabledSubmitBtn; }
            set
            {
                _isEnabledSubmitBtn = value;
                OnPropertyChanged(nameof(IsEnabledSubmitBtn));
            }
        }

        /// <summary>
        /// Separate from IsEnabledSubmitBtn. SubmitBuyInformation clears it while a submit is being
        /// processed and also uses it as a guard against a second submit.
        /// </summary>
        private bool _isSubmitBtnIsEnabled = true;
        /// <summary>
        /// 下单按钮的启用状态
        /// </summary>
        public bool IsSubmitBtnIsEnabled
        {
            get { return _isSubmitBtnIsEnabled; }
            set { _isSubmitBtnIsEnabled = value; OnPropertyChanged(nameof(IsSubmitBtnIsEnabled)); }
        }

        /// <summary>
        /// Holds 1 through _maxPage, one entry per page dot; InitProduct fills it.
        /// </summary>
        private ThreadSafeCollection<int> _productPageNum = new ThreadSafeCollection<int>();
        /// <summary>
        /// 页数
        /// </summary>
        public ThreadSafeCollection<int> ProductPageNum
        {
            get { return _productPageNum; }
            set { _productPageNum = value; OnPropertyChanged(nameof(ProductPageNum)); }
        }
        /// <summary>
        /// Product combos shown in the strip; the first one with IsChecked set is the one ordered.
        /// </summary>
        private ThreadSafeCollection<Combo> _getProductCombos = new ThreadSafeCollection<Combo>();
        /// <summary>
        /// 后台传来的指标内容
        /// </summary>
        public ThreadSafeCollection<Combo> GetProductCombos
        {
            get { return _getProductCombos; }
            set
            {
                _getProductCombos = value;
                OnPropertyChanged(nameof(GetProductCombos));
            }
        }
        /// <summary>
        /// Stays true until InitProduct's task publishes the combos.
        /// </summary>
        private bool _isProductCombosDefault = true;
        /// <summary>
        /// 是否执行指标加载
        /// </summary>
        public bool IsProductCombosDefault
        {
            get { return _isProductCombosDefault; }
            set
            { _isProductCombosDefault = value; OnPropertyChanged(nameof(IsProductCombosDefault)); }
        }

        /// <summary>
        /// Starts with the number saved by the last submit through AidedBase.OldPhone.
        /// </summary>
        private string _userPhoneStr = AidedBase.OldPhone;
        /// <summary>
        /// 获取手机号
        /// </summary>
        public string UserPhoneStr
        {
            get => _userPhoneStr;
            set
            {
                // Trimmed on entry so validation and RemovePhone86 never see surrounding spaces;
                // Trim on a null value throws.
                _userPhoneStr = value.Trim();
                OnPropertyChanged("UserPhoneStr");
            }

        }

        /// <summary>
        /// 手机验证码
        /// </summary>
        private string _phoneVerifyCode;

        public string PhoneVerifyCode
        {
            get { return _phoneVerifyCode; }
            set
            {
                _phoneVerifyCode = value.Trim();
                OnPropertyChanged("PhoneVerifyCode");
            }
        }

        /// <summary>
        /// Restored from AidedBase.OldDiscount, which SubmitBuyInformation writes before each order
        /// request.
        /// </summary>
        private string _discountCode = AidedBase.OldDiscount;
        /// <summary>
        /// 优惠码
        /// </summary>
        public string DiscountCode
        {
            get { return _discountCode; }
            set
            {
                _discountCode = value.Trim();
                OnPropertyChanged(nameof(DiscountCode));
            }
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        public RelayCommand<Window> WinClose => new RelayCommand<Window>(p =>
        {
            // Each read of a command property builds a new RelayCommand because the properties are
            // expression-bodied.
            AidedBase.LogProt?.Info("PriceAndOrderCreationView->winClose", null);
            // If InitProduct's task has not started, cancellation keeps it from running. A task
            // that is running returns at its cancellation check, provided it has not passed that
            // check yet.
            if (_cancellationTokenSource != null)
                _cancellationTokenSource.Cancel();
            // Stops the SMS countdown timer before the window closes.
            DestroyResource();
            GAHelpers.GACloseBuyDialog("关闭按钮关闭");
            p.Close();
        });
        /// <summary>
        /// 显示优惠码
        /// </summary>
        public RelayCommand ShowRebateCode => new RelayCommand(() =>
        {
            AidedBase.LogProt?.Info("增加优惠券按钮点击", null);
            GAHelpers.GADiscountCodeClicks();
            // Shows the discount code input; nothing hides it again in this class.
            IsRebateCode = true;
        });

        /// <summary>
        /// 产品列表页两侧的按钮切换
        /// </summary>
        public RelayCommand OrderPageChooseLeft => new RelayCommand(OrderPageBarLeft);

        public RelayCommand OrderPageChooseRight => new RelayCommand(OrderPageBarRight);
        /// <summary>
        /// 产品列表页的点击翻页，指针标的翻页
        /// </summary>
        public RelayCommand<int> OrderPageChoose => new RelayCommand<int>(OrderPageBar);
        /// <summary>
        /// 刷新从服务器重新获取最新的产品列表
        /// </summary>
        public RelayCommand RefreshProductMes => new RelayCommand(OrderPageBarIsError);
        /// <summary>
        /// 商品加载错误反馈Bug
        /// </summary>
        public RelayCommand NetworkerrorProductGoToBug => new RelayCommand(() =>
        {
            GAHelpers.GAWebSiteUrlClicksFromToast();
            AidedBase.LogProt?.Info("OrderPageBarIsError->GoToBug", null);
            IxdeNia.Helpers.TSChinesePurchaseInitHelper.JumpWebBuy();
        });
        /// <summary>
        /// 鼠标左键选择文本功能需要的点击事件
        /// </summary>
        public RelayCommand<TextBox> MouseLeftBut => new RelayCommand<TextBox>(p =>
        {
            // Clears keyboard focus before focusing the given box, so each left click sets focus
            // afresh even when the box already held it.
            Keyboard.ClearFocus();
            p.Focus();
        });
        /// <summary>
        /// 手机号输入框失去焦点事件
        /// </summary>
        public RelayCommand PhoneBoxLostFocus => new RelayCommand(() =>
        {
            // Passing true makes an empty number show the LPerror message instead of the format
            // message.
            ISPhoneVerifyRules(UserPhoneStr, true);
        });
        /// <summary>
        /// 验证码输入框失去焦点事件
        /// </summary>
        public RelayCommand VerifyCodeBoxLostFocus => new RelayCommand(() =>
        {
            // Passing true makes an empty code show VerifyCodeerror instead of the format message.
            IsVerifyCodeRules(PhoneVerifyCode, true);
        });
        /// <summary>
        /// 优惠码输入框键盘光标获得事件
        /// </summary>
        public RelayCommand DiscountCodeBoxGotFocus => new RelayCommand(() =>
        {
            // Focusing the discount box hides the submit error message, including one raised by a
            // bad discount code.
            IsSubmitError = false;
        });
        /// <summary>
        /// 优惠码输入框键盘光标失去事件
        /// </summary>
        public RelayCommand DiscountCodeBoxLostFocus => new RelayCommand(() =>
        {
            // Re-checks the code when the box loses focus; an empty code passes.
            IsDiscountCodeRules(DiscountCode);
        });
        /// <summary>
        /// 获取验证码
        /// </summary>
        public RelayCommand FetchVerifyCode => new RelayCommand(() =>
        {
            AidedBase.LogProt?.Info("获取验证码按钮点击", null);
            // SubmitVerifyCodeRules requires this flag. It is set before the phone check, so it
            // stays set even when this request is rejected for an invalid number.
            AidedBase.IsClickVerifyCode = true;
            FetchPhoneVerifyCode();
        });
        /// <summary>
        /// 下单提交
        /// </summary>
        public RelayCommand<Window> SubmitBuy => new RelayCommand<Window>((p) =>
        {
            AidedBase.LogProt?.Info("提交下单", null);
            SubmitBuyInformation(p);
        });
        /// <summary>
        /// 初始化指标
        /// </summary>
        public void InitProduct()
        {
            try
            {
                // _isFristPage makes the first OrderPageBar call after loading skip the dot-click
                // analytics. _isSelectedPage must be true for OrderPageBar to act at all.
                _isFristPage = true;
                _isSelectedPage = true;
                // Start time for the load-time analytics event sent once combos arrive.
                DateTime time = DateTime.Now;
                CurrentModeType = ToastType.Loading;
                // A new source is made on each load. WinClose and a successful submit cancel
                // whichever source is current.
                _cancellationTokenSource = new CancellationTokenSource();
                // The source is passed both as task state, for the check inside, and as the token,
                // so a source cancelled before scheduling keeps the task from running.
                Task.Factory.StartNew((obj) =>
                {
                    // Combos come from a field of the ProductComboServer instance, read on this
                    // worker thread.
                    List<Combo> combos = ProductComboServer.GetInstance()._getCombos;
                    // With no combos, the Refresh toast is shown and loading ends.
                    // RefreshProductMes reruns InitProduct.
                    if (combos.Count <= 0)
                    {
                        CurrentModeType = ToastType.Refresh;
                        return;
                    }
                    CancellationTokenSource tokenSource = obj as CancellationTokenSource;
                    if (tokenSource != null && tokenSource.IsCancellationRequested)
                    {
                        return;
                    }
                    GAHelpers.GAGoodsDataLoadTime(time);
                    try
                    {
                        foreach (Combo item in combos)
                        {
                            // Recommended combos (Recommend == 1) start checked, so an order
                            // without a manual choice uses the first of them.
                            if (item.Recommend == 1)
                            {
                                item.IsChecked = true;
                            }
                        }

                        // Pages hold three combos each, rounded up: 7 combos give 7 / 3 + 1 = 3
                        // pages, and 6 combos give 2.
                        _maxPage = combos.Count % 3 > 0 ? combos.Count / 3 + 1 : combos.Count / 3;
                        // The right arrow appears only when a second page exists.
                        IsRightSwitch = _maxPage > 1;
                        for (int i = 1; i <= _maxPage; i++)
                        {
                            ProductPageNum.Add(i);
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure here is only logged; the combos are still published below.
                        AidedBase.LogProt?.Error("指标数据错误", e);
                    }

                    // Publishing order: the default flag is cleared, the combos are added, their
                    // count is stored for the slide math, and the toast is dropped. Only then is
                    // submit enabled.
                    IsProductCombosDefault = false;
                    GetProductCombos.AddRange(combos);
                    _productListLenght = GetProductCombos.Count;
                    CurrentModeType = ToastType.None;
                    IsEnabledSubmitBtn = true;
                }, _cancellationTokenSource, _cancellationTokenSource.Token);
            }
            catch (Exception e) { AidedBase.LogProt?.Error("InitProduct", e); }
        }
        /// <summary>
        /// 产品列表左侧按钮，跳转至前一页
        /// </summary>
        private void OrderPageBarLeft()
        {
            AidedBase.LogProt?.Info("OrderPageChooseLeft", null);
            GAHelpers.GAScrollLeftClicks();
            // Page 1 has nothing to its left; the arrows are reset and the strip does not move.
            if (_currentPage == 1)
            {
                IsLeftSwitch = false;
                IsRightSwitch = true;
                return;
            }
            // OrderPageBar ignores page numbers while _isSelectedPage is false; the flag is
            // cleared around the call that starts the slide.
            _isSelectedPage = false;
            LeftPageChoose(_currentPage - 1);
            _isSelectedPage = true;
        }
        /// <summary>
        /// 产品列表右侧按钮，跳转至下一页
        /// </summary>
        private void OrderPageBarRight()
        {
            AidedBase.LogProt?.Info("OrderPageChooseRight", null);
            GAHelpers.GAScrollRightClicks();
            // On the last page the arrows are reset and the strip does not move.
            if (_currentPage == _maxPage)
            {
                IsLeftSwitch = true;
                IsRightSwitch = false;
                return;
            }
            _isSelectedPage = false;
            RightPageChoose(_currentPage + 1);
            _isSelectedPage = true;
        }
        /// <summary>
        /// 指针标点击翻页
        /// </summary>
        /// <param name="page"></param>
        private void OrderPageBar(int page)
        {
            AidedBase.LogProt?.Info("OrderPageChoose", null);
            // Pages of 0 or less, and any call while _isSelectedPage is false, are ignored.
            if (page > 0 && _isSelectedPage)
            {
                // Only the first call after InitProduct skips the analytics event, because the
                // flag is cleared right after.
                if (!_isFristPage)
                {
                    GAHelpers.GAScrollDotsClicks();
                }
                _isFristPage = false;
                // Moves right only to a page within _maxPage; a page equal to _currentPage matches
                // neither branch and does nothing.
                if (page > _currentPage && page <= _maxPage)
                {
                    RightPageChoose(page);
                }
                if (page < _currentPage)
                {
                    LeftPageChoose(page);
                }
            }
        }
        /// <summary>
        /// 重新加载产品列表
        /// </summary>
        private void OrderPageBarIsError()
        {
            AidedBase.LogProt?.Info("RefreshProductMes", null);
            InitProduct();
        }
        /// <summary>
        /// 指标产品切换 出发效果，跳转至前一个
        /// </summary>
        /// <param name="p"></param>
        public void LeftPageChoose(int p)
        {
            try
            {
                // The arrows stay disabled until the slide task below finishes.
                ListPageBtnIsEnabled = false;
                // The result is the distance back to page p, made positive. Off the last page it
                // is 3 combos per page step: from page 2 to page 1, (1 - 2) * 3 * 135 = -405, so
                // 405. From a partial last page it is the leftover combos plus whole pages: with 7
                // combos and page 3 to page 2, |7 - 6| + |0| = 1, so 135.
                int margin = Math.Abs((_maxPage == _currentPage ? Math.Abs(_productListLenght - ((_maxPage - 1) * 3)) + Math.Abs((p - _currentPage + 1) * 3) : (p - _currentPage) * 3) * _marginNumber);
                Task.Factory.StartNew(() =>
                {
                    // The slide is eight steps 30 ms apart, about 240 ms in all. Dividing by 8d
                    // keeps the fraction, so 405 moves 50.625 per step. Each step is applied on
                    // the dispatcher thread, and adding to Left moves the strip back toward
                    // earlier products.
                    double step = margin / 8d;
                    for (int i = 0; i < 8; i++)
                    {
                        System.Threading.Thread.Sleep(30);
                        Application.Current.Dispatcher.Invoke(() => { CurrentMargin = new Thickness(CurrentMargin.Left + step, 0, 0, 0); });
                    }
                    // Both page counters change only after the animation ends.
                    CurrentListPage = p - 1;
                    _currentPage = p;
                    // Reaching page 1 hides the left arrow and shows the right one.
                    if (p == 1)
                    {
                        IsLeftSwitch = false;
                        IsRightSwitch = true;
                    }
                    ListPageBtnIsEnabled = true;
                });
            }
            catch (Exception e) { AidedBase.LogProt?.Error("OrderPageChoose", e); }
        }
        /// <summary>
        ///指标产品切换 出发效果，跳转至下一个
        /// </summary>
        /// <param name="p"></param>
        public void RightPageChoose(int p)
        {
            
            try
            {
                // The arrows stay disabled until the slide task below finishes.
                ListPageBtnIsEnabled = false;
                // When page p would run past the last combo, only the leftover combos count for
                // the final page. With 7 combos, going from page 2 to page 3 gives 3 * 3 - 7 = 2 >
                // 0, so the count is 7 - 6 + 0 = 1 and the distance is 135. Otherwise it is 3
                // combos per page step, so page 1 to page 2 is 405.
                int margin = (p * 3 - _productListLenght > 0 ? _productListLenght - ((p - 1) * 3) + ((p - _currentPage - 1) * 3) : (p - _currentPage) * 3) * _marginNumber;
                Task.Factory.StartNew(() =>
                {
                    double step = margin / 8d;
                    for (int i = 0; i < 8; i++)
                    {
                        System.Threading.Thread.Sleep(30);
                        // Subtracting from Left pulls later products into view, in the same eight
                        // 30 ms steps as the left slide.
                        Application.Current.Dispatcher.Invoke(() => { CurrentMargin = new Thickness(CurrentMargin.Left - step, 0, 0, 0); });
                    }
                    // After any move right there is a page to the left, so the left arrow is
                    // shown.
                    IsLeftSwitch = true;
                    CurrentListPage = p - 1;
                    _currentPage = p;
                    if (p == _maxPage)
                    {
                        IsRightSwitch = false;
                    }
                    ListPageBtnIsEnabled = true;
                });
            }
            catch (Exception e) { AidedBase.LogProt?.Error("OrderPageChoose", e); }
        }
        /// <summary>
        /// 输入的电话号码判断
        /// </summary>
        public bool ISPhoneVerifyRules(string phone, bool isnull = true)
        {
            // The number is checked after any 86 or +86 prefix is removed. Every prefix must be
            // followed by exactly eight digits.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^(143|146|148|149|166|167|196|198|199|13(4|5|6|7|9))\d{8}$|^15(8|2|8)\d{8}$|^18(2|3|4|7|8)\d{8}$");
            // With isnull true, a null or empty number gets the LPerror message; with false it
            // goes on to the pattern check. Every caller in this class passes true.
            if (isnull && string.IsNullOrEmpty(phone))
            {
                PhoneErrorMes = Application.Current.TryFindResource("LPerror").ToString();
                IsPhoneTrue = false;
                return false;
            }
            // The prefix is stripped before matching. For example, "+8613400000000" becomes
            // "13400000000", which is 134 followed by eight digits and so passes.
            if (regex.IsMatch(RemovePhone86(phone)))
            {
                IsPhoneTrue = true;
                return true;
            }
            else
            {
                // LPerror1 is the message for a number in the wrong format, as opposed to an empty
                // one.
                PhoneErrorMes = Application.Current.TryFindResource("LPerror1").ToString();
                IsPhoneTrue = false;
                return false;
            }
        }
        /// <summary>
        /// 输入的优惠码判断
        /// </summary>
        /// <param name="code"></param>
        public bool IsDiscountCodeRules(string code)
        {
            // Accepts up to 15 ASCII letters and digits, so an empty code passes and "ABC-1" fails
            // on the hyphen.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[0-9a-zA-Z]{0,15}$");
            if (regex.IsMatch(code))
            {
                IsSubmitError = false;
                IsDiscountCodeError = false;
                return true;
            }
            else
            {
                // A bad code sets both the general submit error and the discount-specific flag.
                SubmitErrorMes = Application.Current.TryFindResource("Couponerr").ToString();
                IsSubmitError = true;
                IsDiscountCodeError = true;
                return false;
            }
        }
        /// <summary>
        /// 验证码输入判断
        /// </summary>
        /// <param name="verifycode"></param>
        /// <param name="isnull"></param>
        public bool IsVerifyCodeRules(string verifycode, bool isnull = true)
        {
            // The code must be exactly six digits.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[0-9]{6}$");
            // With isnull true, an empty code shows VerifyCodeerror; with false, it fails the
            // pattern below and shows VerifyCodeerror1.
            if (isnull && string.IsNullOrEmpty(verifycode))
            {
                VerifyCodeErrorMes = Application.Current.TryFindResource("VerifyCodeerror").ToString();
                IsVerifyCodeSuccess = false;
                return false;
            }
            if (regex.IsMatch(verifycode))
            {
                IsVerifyCodeSuccess = true;
                return true;
            }
            else
            {
                AidedBase.LogProt?.Info("Verifycode error");
                VerifyCodeErrorMes = Application.Current.TryFindResource("VerifyCodeerror1").ToString();
                IsVerifyCodeSuccess = false;
                return false;
            }
        }
        /// <summary>
        /// 获取手机验证码
        /// </summary>
        public void FetchPhoneVerifyCode()
        {
            try
            {
                // A network-error toast left from an earlier request is cleared when a new request
                // starts.
                if (CurrentModeType == ToastType.Networkerror)
                {
                    CurrentModeType = ToastType.None;
                }
                // Any code error from an earlier attempt is hidden before the new request.
                IsVerifyCodeSuccess = true;
                GAHelpers.GAVerificationCodeClickCount();
                // An invalid number stops here, before the button is disabled or the timer starts.
                if (!ISPhoneVerifyRules(UserPhoneStr, true))
                {
                    GAHelpers.GAReasonOfGetVerifCodeFailed("手机号校验失败");
                    GAHelpers.GAGetVerificationCodeFailed();
                    IsPhoneTrue = false;
                    return;
                }
                // The fetch button is disabled for the duration of the request, and the countdown
                // display is turned on.
                IsEnabledVerifyCode = false;
                IsVerifyCodeBtn = true;
                // A new timer is created on each request. Without a SynchronizingObject, its
                // Elapsed handler runs on a thread-pool thread, not the UI thread.
                _timer = new System.Timers.Timer();
                _timer.AutoReset = true;
                _timer.Interval = 1000;
                // With 1000 ms ticks from 60, the display reads 59 after the first second, and the
                // timer stops when it reaches 0, about a minute later.
                IsVerifyCodeTime = 60;
                _timer.Elapsed += new System.Timers.ElapsedEventHandler(delegate (object p, ElapsedEventArgs q) //间隔调用
                {
                    int btnSeconds = IsVerifyCodeTime;
                    if (IsVerifyCodeTime >= 1)
                    {
                        IsVerifyCodeTime = btnSeconds - 1;
                    }
                    // At 0 the countdown display is turned off and the timer is stopped from
                    // inside its own handler.
                    if (IsVerifyCodeTime == 0)
                    {
                        IsVerifyCodeBtn = false;
                        _timer.Enabled = false;
                        _timer?.Stop();
                    }
                });
                _timer.Enabled = true;
                _timer.Start();
                // The server call runs off the UI thread, and its outcome is applied through
                // Dispatcher.Invoke on the UI thread.
                Task.Run(() =>
                {
                    // The request sends the number without its 86 prefix, and success is read from
                    // the instance that GetInstance returns.
                    if (PhoneVerifyCodeServer.GetInstance(RemovePhone86(UserPhoneStr))._getVerifyCodeSuccess)
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            GAHelpers.GAGetVerificationCodeSuc();
                            IsVerifyCodeSuccess = true;
                            // On success, the fetch flag is set again while IsVerifyCodeBtn keeps
                            // the countdown running until the timer ends it.
                            IsEnabledVerifyCode = true;
                        }));
                    else
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            GAHelpers.GAGetVerificationCodeFailed();
                            // A failed request stops the countdown at once.
                            DestroyResource();
                            // Status 0003 is shown as a phone error and 0005 as the network-error
                            // toast. Both reset the buttons and return before the code message is
                            // touched.
                            if (string.Equals(PhoneVerifyCodeServer._serverStatusCode, "0003"))
                            {
                                PhoneErrorMes = Application.Current.TryFindResource("LPerror2").ToString();
                                IsPhoneTrue = false;
                                IsEnabledVerifyCode = true;
                                IsVerifyCodeBtn = false;
                                return;
                            }
                            if (string.Equals(PhoneVerifyCodeServer._serverStatusCode, "0005"))
                            {
                                CurrentModeType = ToastType.Networkerror;
                                GAHelpers.GAHttpSecurityToastTimes();
                                IsPhoneTrue = false;
                                IsEnabledVerifyCode = true;
                                IsVerifyCodeBtn = false;
                                return;
                            }
                            // Statuses 9003 to 9006 map to fixed resource messages; any other
                            // status shows the server's own message text.
                            if (string.Equals(PhoneVerifyCodeServer._serverStatusCode, "9003"))
                            {
                                VerifyCodeErrorMes = Application.Current.TryFindResource("VerifyCodeerror3").ToString();
                            }
                            else if (string.Equals(PhoneVerifyCodeServer._serverStatusCode, "9004"))
                            {
                                VerifyCodeErrorMes = Application.Current.TryFindResource("VerifyCodeerror5").ToString();
                            }
                            else if (string.Equals(PhoneVerifyCodeServer._serverStatusCode, "9005"))
                            {
                                VerifyCodeErrorMes = Application.Current.TryFindResource("VerifyCodeerror6").ToString();
                            }
                            else if (string.Equals(PhoneVerifyCodeServer._serverStatusCode, "9006"))
                            {
                                VerifyCodeErrorMes = Application.Current.TryFindResource("VerifyCodeerror7").ToString();
                            }
                            else
                            {
                                VerifyCodeErrorMes = PhoneVerifyCodeServer._massage;
                            }
                            // These three lines run for every status except 0003 and 0005.
                            IsVerifyCodeSuccess = false;
                            IsEnabledVerifyCode = true;
                            IsVerifyCodeBtn = false;
                        }));
                });
            }
            catch (Exception e) { AidedBase.LogProt?.Error("FetchPhoneVerifyCode->验证码请求框架 Error", e); }
        }
        /// <summary>
        /// 提交
        /// </summary>
        public void SubmitBuyInformation(Window window)
        {
            try
            {
                // IsSubmitBtnIsEnabled also guards against a second submit while one is in
                // progress. Each return and each server failure below sets it back to true.
                if (IsSubmitBtnIsEnabled)
                {
                    if (CurrentModeType == ToastType.Networkerror)
                    {
                        CurrentModeType = ToastType.None;
                    }
                    IsSubmitBtnIsEnabled = false;
                    IsSubmitError = false;
                    // The phone, code and discount checks all run before the combined test, so
                    // every invalid field shows its message at once.
                    bool isPhoneTrue = ISPhoneVerifyRules(UserPhoneStr, true);
                    if (!isPhoneTrue)
                    {
                        GAHelpers.GAPaySubmitFailedReason("手机号输入错误");
                    }
                    // Beyond the six-digit format, this also requires that a code was requested.
                    bool isVerifyCodeTrue = SubmitVerifyCodeRules();
                    if (!IsDiscountCodeRules(DiscountCode) || !isVerifyCodeTrue || !isPhoneTrue)
                    {
                        GAHelpers.GAPaySubmitFailed();
                        IsSubmitBtnIsEnabled = true;
                        return;
                    }
                    // Unaccepted terms open a dialog over a mask instead of failing outright.
                    if (!IsAcceptTerms)
                    {
                        IsWinMaskShow = true;
                        // When ShowMassageDialog returns false, the mask is removed, the button is
                        // restored and the submit is abandoned.
                        if (!IxdeNia.Helpers.TSChinesePurchaseBaseHelper.ShowMassageDialog(window, "请阅读并同意服务条款"))
                        {
                            IsWinMaskShow = false;
                            IsSubmitBtnIsEnabled = true;
                            return;
                        }
                        IsWinMaskShow = false;
                        // Setting this to true also records the select-privacy analytics event.
                        IsAcceptTerms = true;
                    }
                    DateTime time = DateTime.Now;
                    // The order uses the first checked combo; InitProduct pre-checks those with
                    // Recommend == 1.
                    Combo combo = GetProductCombos.FirstOrDefault(p => p.IsChecked);
                    // Builds AidedBase.HttpComboGA, which the next line's analytics call reads, so
                    // the order of these two calls matters.
                    ProdouctComboHttpData(combo);
                    GAHelpers.GAPayButtonClicks(AidedBase.HttpComboGA);
                    string phoneData = RemovePhone86(UserPhoneStr);
                    // The discount and phone are saved before the request, so a later instance of
                    // this view model starts with them even if the order fails.
                    AidedBase.OldDiscount = DiscountCode;
                    AidedBase.OldPhone = UserPhoneStr;
                    // Shows the busy state until the server answers.
                    IsSubmitIoc = true;
                    Task.Run(() =>
                    {
                        // The order sends the chosen combo, the number without its 86 prefix, the
                        // SMS code and the discount code.
                        if (BuyProductcComboServer.GetInstance(combo, phoneData, PhoneVerifyCode, DiscountCode, true).
                            _isBuyComboSuccess)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                GAHelpers.GAPaySubmitSuc();
                                GAHelpers.GAPaySubmitTime(time);
                                // On success, loading is cancelled, the countdown is stopped and
                                // this window is closed. The payment dialog then opens with the
                                // server's shopping cart and the combo's payment methods.
                                _cancellationTokenSource?.Cancel();
                                DestroyResource();
                                window.Close();
                                IxdeNia.Helpers.TSChinesePurchaseBaseHelper.ShowProductComboPayDialog(BuyProductcComboServer._shoppingCart, combo.PaymentMethods);
                            });
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                GAHelpers.GAPaySubmitFailed();
                                // Status 0005 shows the network-error toast and returns after
                                // restoring the button and busy state.
                                if (string.Equals(BuyProductcComboServer._serverStatusCode, "0005"))
                                {
                                    CurrentModeType = ToastType.Networkerror;
                                    GAHelpers.GAHttpSecurityToastTimes();
                                    IsSubmitError = true;
                                    IsSubmitBtnIsEnabled = true;
                                    IsSubmitIoc = false;
                                    return;
                                }
                                // Here 9003 marks the SMS code as wrong and 0003 marks the phone.
                                // The 0017, 0020, 0021, 5006 and 5003 statuses become submit
                                // messages, and any other status shows the server's own message.
                                if (string.Equals(BuyProductcComboServer._serverStatusCode, "9003"))
                                {
                                    VerifyCodeErrorMes = Application.Current.TryFindResource("VerifyCodeerror4").ToString();
                                    IsVerifyCodeSuccess = false;
                                }
                                else if (string.Equals(BuyProductcComboServer._serverStatusCode, "0003"))
                                {
                                    PhoneErrorMes = Application.Current.TryFindResource("LPerror").ToString();
                                    IsPhoneTrue = false;
                                }
                                else if (string.Equals(BuyProductcComboServer._serverStatusCode, "0017"))
                                {
                                    SubmitErrorMes = Application.Current.TryFindResource("OrderErr8").ToString();
                                    IsSubmitError = true;
                                }
                                else if (string.Equals(BuyProductcComboServer._serverStatusCode, "0020"))
                                {
                                    SubmitErrorMes = Application.Current.TryFindResource("OrderErr5").ToString();
                                    IsSubmitError = true;
                                }
                                else if (string.Equals(BuyProductcComboServer._serverStatusCode, "0021"))
                                {
                                    SubmitErrorMes = Application.Current.TryFindResource("OrderErr6").ToString();
                                    IsSubmitError = true;
                                }
                                else if (string.Equals(BuyProductcComboServer._serverStatusCode, "5006"))
                                {
                                    SubmitErrorMes = Application.Current.TryFindResource("Couponerrused").ToString();
                                    IsSubmitError = true;
                                }
                                else if (string.Equals(BuyProductcComboServer._serverStatusCode, "5003"))
                                {
                                    SubmitErrorMes = Application.Current.TryFindResource("OrderErr7").ToString();
                                    IsSubmitError = true;
                                }
                                else
                                {
                                    SubmitErrorMes = BuyProductcComboServer._massage;
                                    IsSubmitError = true;
                                }
                                // Every failure status that does not return early restores the
                                // button and clears the busy state here.
                                IsSubmitBtnIsEnabled = true;
                                IsSubmitIoc = false;
                            }));
                        }
                    });
                }
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("SubmitBuy->下单失败", e);
            }
        }

        /// <summary>
        /// 生成统计用的套餐数据
        /// </summary>
        private void ProdouctComboHttpData(Combo combo)
        {
            // An exception here, such as from a null combo, is only logged and leaves
            // AidedBase.HttpComboGA at its previous value.
            try
            {
                // i ends as the 1-based position of the chosen combo, for example 2 for the second
                // item; if no Id matches, it ends as Count + 1.
                int i = 1;
                foreach (var item in GetProductCombos)
                {
                    if (item.Id == combo.Id)
                        break;
                    i++;
                }
                // Tab-separated fields: position, Recommend, IsSupportRenewal, then 1 if a
                // discount code was entered, else 0. The third combo without a code gives "3", its
                // two flags and "0".
                AidedBase.HttpComboGA = i + "\t" + combo.Recommend + "\t" + combo.IsSupportRenewal + "\t" + (string.IsNullOrEmpty(DiscountCode) ? "0" : "1");
            }
            catch (Exception e) { AidedBase.LogProt?.Error("SubmitBuy->下单失败", e); }
        }
        /// <summary>
        /// 检查验证码判断
        /// </summary>
        internal bool SubmitVerifyCodeRules()
        {
            // The format check runs first so a malformed code reports its own message.
            if (!IsVerifyCodeRules(PhoneVerifyCode, true))
            {
                GAHelpers.GAPaySubmitFailedReason("验证码输入错误");
                return false;
            }
            // A well-formed code is accepted only once FetchVerifyCode has set
            // AidedBase.IsClickVerifyCode.
            if (AidedBase.IsClickVerifyCode)
            {
                return true;
            }
            GAHelpers.GAPaySubmitFailedReason("验证码输入错误");
            AidedBase.LogProt?.Info("SubmitverifycodeError");
            // Without a prior request, the message is VerifyCodeerror4, the same one the server's
            // 9003 status uses after submit.
            VerifyCodeErrorMes = Application.Current.TryFindResource("VerifyCodeerror4").ToString();
            IsVerifyCodeSuccess = false;
            return false;
        }
        /// <summary>
        /// 关闭窗口 释放资源
        /// </summary>
        public void DestroyResource()
        {
            try
            {
                AidedBase.LogProt?.Info("PriceAndOrderCreationViewModel->DestroyResource()");
                // Only the countdown timer is stopped; cancelling the loading task is left to
                // callers such as WinClose.
                _timer?.Stop();
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("遗留问题处理失败", e);
            }
        }
        /// <summary>
        /// 电话号码格式处理
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        internal string RemovePhone86(string phone)
        {
            string pphone;
            try
            {
                // A number starting with 86 loses its first two characters, so "8613400000000"
                // becomes "13400000000". Any other input has every "+86" removed, wherever it
                // appears.
                if (phone.Substring(0, 2) == "86")
                {
                    pphone = phone.Substring(2, phone.Length - 2).Trim();
                }
                else

                    pphone = phone.Replace("+86", "").Trim();
            }
            catch (Exception e)
            {
                // Input shorter than two characters, or null, makes Substring throw; the catch
                // then returns the input unchanged.
                AidedBase.LogProt?.Error("Remove+86->Error", e);
                pphone = phone;
            }
            return pphone;
        }
    }
}
