/*
 * Drives a registration window. It exposes bindable input, error, visibility and enablement
 * properties, plus commands for registering, unregistering, buying, help, closing and switching
 * accounts. Register checks the trimmed email and code, asks Weblog to register, and then starts a
 * background task that subscribes RegisterEvent and requests a licence check. RegisterEvent logs
 * the result, refreshes InfoModel through GetRegisterInfo and reports to RegisterHelper. It then
 * changes window state on the dispatcher thread, but only when IsHasClickRegister marks the result
 * as following a click. SetRegisterState and SetUnRegisterState switch the inputs between showing
 * locked stored credentials and being empty and editable.
 */
namespace CommonRegister.ViewModels
{
    using DllWrapper;
    using DllWrapper.Weblog;
    using Helpers;
    using Models;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    internal class MainViewModel : BaseModel
    {
        private static MainViewModel _instance;

        public static MainViewModel Instance
        {
            get
            {
                // Each read constructs a candidate instance, but only the first one stored is
                // kept. Later candidates are discarded, so every caller shares one view model.
                Interlocked.CompareExchange(ref _instance, new MainViewModel(), null);
                return _instance;
            }
        }

        //product name
        private string _productName = string.Empty;
        public string ProductName
        {
            get { return _productName; }
            // Setters never compare against the old value, so every assignment raises
            // PropertyChanged, even when the value is unchanged.
            set { _productName = value; OnPropertyChanged(p => ProductName); }
        }

        private ImageSource _imgSource;
        public ImageSource ImgSource
        {
            get { return _imgSource; }
            set
            {
                _imgSource = value;
                OnPropertyChanged(p => ImgSource);
            }
        }

        private string _emailAddress = string.Empty;
        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; OnPropertyChanged(p => EmailAddress); }
        }

        private string _registerCode = string.Empty;
        public string RegisterCode
        {
            get { return _registerCode; }
            set
            {
                _registerCode = value;
                OnPropertyChanged(p => RegisterCode);
            }
        }

        /// <summary>
        /// One flag serves email, code and server-side failures alike. Register makes it Visible
        /// for any of them and Collapsed as each check passes.
        /// </summary>
        private Visibility _rgErrorVisible = Visibility.Collapsed;
        public Visibility RgErrorVisible
        {
            get { return _rgErrorVisible; }
            set
            {
                _rgErrorVisible = value;
                OnPropertyChanged(p => RgErrorVisible);
            }
        }

        private bool _isEmailAddressError;
        public bool IsEmailAddressError
        {
            get { return _isEmailAddressError; }
            set
            {
                _isEmailAddressError = value;
                OnPropertyChanged(p => IsEmailAddressError);
            }
        }

        private bool _isRegisterCodeError;

        public bool IsRegisterCodeError
        {
            get { return _isRegisterCodeError; }
            set
            {
                _isRegisterCodeError = value;
                OnPropertyChanged(p => IsRegisterCodeError);
            }
        }

        private Visibility _isUnRgVisible = Visibility.Collapsed;

        public Visibility IsUnRgVisible
        {
            get { return _isUnRgVisible; }
            set
            {
                _isUnRgVisible = value;
                OnPropertyChanged(p => IsUnRgVisible);
            }
        }

        /// <summary>
        /// No initializer, so it starts at the enum default, Visible. The register button therefore
        /// shows until SetRegisterState hides it.
        /// </summary>
        private Visibility _isRgBtnVisible;

        public Visibility IsRgBtnVisible
        {
            get { return _isRgBtnVisible; }
            set
            {
                _isRgBtnVisible = value;
                OnPropertyChanged(p => IsRgBtnVisible);
            }
        }

        /// <summary>
        /// EmailMaxWidth in RegisterInfoModel reads this culture to choose a width. With this
        /// default it gets 200.
        /// </summary>
        private CultureInfo _currentLanguage = new CultureInfo("en-us");
        public CultureInfo CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                _currentLanguage = value;
                OnPropertyChanged(p => CurrentLanguage);
            }
        }

        private RegisterState _rgState;
        public RegisterState RgState
        {
            get { return _rgState; }
            set
            {
                _rgState = value;
                OnPropertyChanged(p => RgState);
                // CloseBtnVisibility has no setter and is derived from _rgState, so it must be
                // announced here whenever the state changes.
                OnPropertyChanged("CloseBtnVisibility");
            }
        }

        private AutoCheckRgState _autoRgState;

        public AutoCheckRgState AutoRgState
        {
            get { return _autoRgState; }
            set
            {
                _autoRgState = value;
                OnPropertyChanged(p => AutoRgState);
            }
        }

        private bool _isEmailAddressEnable = true;

        public bool IsEmailAddressEnable
        {
            get { return _isEmailAddressEnable; }
            set
            {
                _isEmailAddressEnable = value;
                OnPropertyChanged(p => IsEmailAddressEnable);
            }
        }

        private bool _isRgCodeEnable = true;
        public bool IsRgCodeEnable
        {
            get { return _isRgCodeEnable; }
            set
            {
                _isRgCodeEnable = value;
                OnPropertyChanged(p => IsRgCodeEnable);
            }
        }

        private RegisterInfoModel _infoModel = new RegisterInfoModel();
        public RegisterInfoModel InfoModel
        {
            get { return _infoModel; }
            set
            {
                _infoModel = value;
                OnPropertyChanged(p => InfoModel);
            }
        }

        private String _registerErrorInfo;

        public string RegisterErrorInfo
        {
            get { return _registerErrorInfo; }
            set
            {
                _registerErrorInfo = value;
                OnPropertyChanged(p => RegisterErrorInfo);
            }
        }

        private string _welcomeString;

        public string WelcomeString
        {
            get { return _welcomeString; }
            set
            {
                _welcomeString = value;
                OnPropertyChanged(p => WelcomeString);
            }
        }

        /// <summary>
        /// Collapsed only while a registration check is in progress (IsRegisting). Every other
        /// state returns Visible.
        /// </summary>
        public Visibility CloseBtnVisibility
        {
            get
            {
                if (_rgState == RegisterState.IsRegisting)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Set true by Register once Weblog accepts the request. RegisterEvent changes window state
        /// only while it is true and resets it after each result, so checks that did not follow a
        /// click leave the window alone.
        /// </summary>
        public bool IsHasClickRegister { get; set; }

        /// <summary>
        /// The trimmed email and code as they were when registration was accepted. The device-limit
        /// result copies InitEmailAddress into InfoModel.
        /// </summary>
        public string InitEmailAddress { get; set; }
        public string InitRegisterCode { get; set; }

        #region Command

        private VMCommand _registerCommand;
        public VMCommand RegisterCommand
        {
            get
            {
                // Created on first read and then reused, so bindings always see the same command
                // instance. The other command properties follow the same pattern.
                if (_registerCommand == null)
                {
                    _registerCommand = new VMCommand(Register);
                }

                return _registerCommand;
            }
        }

        private void Register(object para)
        {
            // Only space characters are trimmed. Tabs or line breaks stay and then fail the
            // anchored patterns below.
            var emailAddress = EmailAddress.TrimStart(" ".ToCharArray()).TrimEnd(" ".ToCharArray());
            var registerCode = RegisterCode.TrimStart(" ".ToCharArray()).TrimEnd(" ".ToCharArray());
            // Anchored, so the whole input must be one address.
            var isEmail = System.Text.RegularExpressions.Regex.IsMatch(emailAddress, @"^[\w!#$%&'*+/=?^_`{|}~-]+(?:\.[\w!#$%&'*+/=?^_`{|}~-]+)*@(?:[\w](?:[\w-]*[\w])?\.)+[\w](?:[\w-]*[\w])?$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Requires four groups of six letters or digits and one group of eight, joined by
            // hyphens, for 36 characters in total. Case is ignored, so lower-case codes pass.
            var isCode = System.Text.RegularExpressions.Regex.IsMatch(
                registerCode,@"^[A-Z0-9]{6}-[A-Z0-9]{6}-[A-Z0-9]{6}-[A-Z0-9]{6}-[A-Z0-9]{8}$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The email is checked first. If both inputs are wrong, only the email is flagged, and
            // IsRegisterCodeError keeps its previous value until the email passes.
            if (!isEmail)
            {
                IsEmailAddressError = true;
                RgErrorVisible = Visibility.Visible;
                return;
            }
            else
            {
                IsEmailAddressError = false;
                RgErrorVisible = Visibility.Collapsed;
            }

            if (!isCode)
            {
                IsRegisterCodeError = true;
                RgErrorVisible = Visibility.Visible;
                return;
            }
            else
            {
                IsRegisterCodeError = false;
                RgErrorVisible = Visibility.Collapsed;
            }

            // A false return shows the shared error and stops. RgState, IsHasClickRegister and the
            // stored Init values stay as they were.
            var ret = Weblog.Instance().Register(emailAddress, registerCode);
            if (!ret)
            {
                RgErrorVisible = Visibility.Visible;
                return;
            }
            InitEmailAddress = emailAddress;
            InitRegisterCode = registerCode;
            // RgState is set before the task starts, so the close button is already hidden.
            // IsHasClickRegister is also set first, so RegisterEvent sees it even if the result
            // arrives quickly.
            RgState = RegisterState.IsRegisting;
            IsHasClickRegister = true;
            RegisterAddLeftTopAction?.Invoke();
            // The check runs on a pool thread, which is why RegisterEvent moves its window updates
            // onto the dispatcher.
            Task.Factory.StartNew(CheckRegisterValid);
        }

        /// <summary>
        /// Subscribes before starting the check so a result raised during the call still reaches
        /// RegisterEvent; removing first keeps one handler however often Register is clicked.
        /// WinUnLoadedCommand removes the handler.
        /// </summary>
        private void CheckRegisterValid()
        {
            Weblog.Instance().CheckRegisterValidEvent -= RegisterEvent;
            Weblog.Instance().CheckRegisterValidEvent += RegisterEvent;
            Weblog.Instance().CheckRegisterInfoValid(true);
        }

        //注销命令
        private VMCommand _unRgCommand;
        public VMCommand UnRgCommand
        {
            get
            {
                if (_unRgCommand == null)
                {
                    _unRgCommand = new VMCommand(UnRegister);
                }

                return _unRgCommand;
            }
        }

        /// <summary>
        /// Removes the stored registration first, then empties and unlocks the inputs, and finally
        /// tells RegisterHelper that unregistration succeeded.
        /// </summary>
        private void UnRegister(object para)
        {
            Weblog.Instance().RemoveRegisterInfo();
            SetUnRegisterState();
            RegisterHelper.Instance.UnRegisterSuccess();
        }

        private VMCommand _purchaseCommand;
        public VMCommand PurchaseCommand
        {
            get
            {
                if (_purchaseCommand == null)
                {
                    _purchaseCommand = new VMCommand(Purchase);
                }

                return _purchaseCommand;
            }
        }

        private void Purchase(object para)
        {
            RegisterHelper.Instance.BuyProduct();
        }

        private VMCommand _winUnLoadedCommand;
        public VMCommand WinUnLoadedCommand
        {
            get
            {
                if (_winUnLoadedCommand == null)
                {
                    _winUnLoadedCommand = new VMCommand(UnRegisterEvent);
                }

                return _winUnLoadedCommand;
            }
        }

        private void UnRegisterEvent(object para)
        {
            // Pairs with CheckRegisterValid. Once this runs, later check results no longer reach
            // RegisterEvent until Register subscribes again.
            Weblog.Instance().CheckRegisterValidEvent -= RegisterEvent;
        }

        private VMCommand _closeCommand;
        public VMCommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                {
                    // The predicate rejects a null parameter, so the command stays disabled until
                    // something is bound. CloseWin still ignores any parameter that is not a
                    // Window.
                    _closeCommand = new VMCommand(CloseWin, o => o != null);
                }

                return _closeCommand;
            }
        }

        private void CloseWin(object para)
        {
            var win = para as Window;
            if (win != null)
            {
                // Setting and clearing Topmost brings the owner window to the front without
                // leaving it always on top; a window without owner just closes.
                if (win.Owner != null)
                {
                    win.Owner.Topmost = true;
                    win.Owner.Topmost = false;
                }
                win.Close();
            }
        }

        private VMCommand _helpCommand;
        public VMCommand HelpCommand
        {
            get
            {
                if (_helpCommand == null)
                {
                    _helpCommand = new VMCommand(OpenHelpUrl);
                }

                return _helpCommand;
            }
        }


        private void OpenHelpUrl(object para)
        {
            // Delegates entirely to RegisterHelper. This view model changes no state here.
            RegisterHelper.Instance.Support();
        }

        private VMCommand _queryAccountCommand;
        public VMCommand QueryAccountCommand
        {
            get
            {
                if (_queryAccountCommand == null)
                {
                    _queryAccountCommand = new VMCommand(QueryAccount);
                }

                return _queryAccountCommand;
            }
        }

        private void QueryAccount(object para)
        {
            // Delegates to RegisterHelper without touching any state here.
            RegisterHelper.Instance.RegisterQuery();
        }

        private VMCommand _productSupportCommand;
        public VMCommand ProductSupportCommand
        {
            get
            {
                if (_productSupportCommand == null)
                {
                    _productSupportCommand = new VMCommand(ProductSupport);
                }

                return _productSupportCommand;
            }
        }


        private void ProductSupport(object para)
        {
            // Hands off to the feedback dialog helper. No view model state changes.
            FeedBackDialogHelpers.Instance.ProductSupport();
        }

        private VMCommand _changeAccountCommand;
        public VMCommand ChangeAccountCommand
        {
            get
            {
                if (_changeAccountCommand == null)
                {
                    _changeAccountCommand = new VMCommand(ChangeAccount);
                }

                return _changeAccountCommand;
            }
        }

        private void ChangeAccount(object para)
        {
            // Raises the left-top decrement event before resetting to CanRegister. Then the
            // welcome text is rebuilt, with the product name resource formatted into the welcome
            // resource, and the inputs are cleared and unlocked.
            RegisterMinusLeftTopAction?.Invoke();
            RgState = RegisterState.CanRegister;
            WelcomeString = string.Format(Application.Current.TryFindResource("CommonRg_WelcomeUse").ToString(), Application.Current.TryFindResource("CommonRg_ProductName").ToString());
            SetUnRegisterState();
        }

        #endregion Command

        /// <summary>
        /// Raised through a null-conditional invoke, so having no subscriber is harmless. The add
        /// event fires once per accepted registration. The minus event fires on an account change
        /// and on the invalid-code and device-limit results after a click.
        /// </summary>
        internal event Action RegisterAddLeftTopAction;
        internal event Action RegisterMinusLeftTopAction;

        /// <summary>
        /// Keeps only the last four characters for logs. For example, a code ending in "1234"
        /// becomes "****1234". Null, empty or codes of four or fewer characters become just "****",
        /// so a short code is never logged in full.
        /// </summary>
        private static string MaskRegisterCode(string code)
        {
            if (string.IsNullOrEmpty(code) || code.Length <= 4)
            {
                return "****";
            }
            return "****" + code.Substring(code.Length - 4);
        }

        /// <summary>
        /// Shows the unregister control, hides the register button, and fills and locks both inputs
        /// with the registration Weblog has stored. The code is masked before it is logged.
        /// </summary>
        internal void SetRegisterState()
        {
            IsUnRgVisible = Visibility.Visible;
            IsRgBtnVisible = Visibility.Collapsed;
            EmailAddress = Weblog.Instance().GetRegEmail();
            IsEmailAddressEnable = false;
            RegisterCode = Weblog.Instance().GetRegCode();
            IsRgCodeEnable = false;
            RegisterHelper.WriteLog($"RegisterEmail={EmailAddress},RegisterCode={MaskRegisterCode(RegisterCode)}");
        }

        /// <summary>
        /// Reverses SetRegisterState. It does not touch RgErrorVisible or the two error flags, so
        /// an earlier error stays visible.
        /// </summary>
        internal void SetUnRegisterState()
        {
            IsUnRgVisible = Visibility.Collapsed;
            IsRgBtnVisible = Visibility.Visible;
            EmailAddress = string.Empty;
            RegisterCode = string.Empty;
            IsEmailAddressEnable = true;
            IsRgCodeEnable = true;
        }

        /// <summary>
        /// Reads the licence, device counts, email and code from Weblog, logs them, and then turns
        /// them into display strings on InfoModel. Any exception, including a missing resource
        /// making ToString fail on null, is logged and swallowed, leaving InfoModel partly updated.
        /// </summary>
        internal void GetRegisterInfo()
        {
            try
            {
                var licenceInfo = Weblog.Instance().GetLicenceInfo();
                var count = Weblog.Instance().GetUsedDeviceCount();
                var pcCount = Weblog.Instance().GetRecordPCCount();
                InfoModel.RegisterEmail = Weblog.Instance().GetRegEmail();
                // The licence key is what the window shows as the version.
                InfoModel.RegisterVersion = licenceInfo.Key;
                var registerCode = Weblog.Instance().GetRegCode();

                var sb = new StringBuilder("Register LicenceInfo:\n");
                sb.Append($"RegisterEmail={InfoModel.RegisterEmail},RegisterCode={MaskRegisterCode(registerCode)}\n");
                // The raw PC count is logged before the clamping below, so the log can show a
                // higher number than the window.
                sb.Append($"Used Device count={count},Used PC count={pcCount}\n");
                sb.Append($"LicenceInfo:DeviceLimit={licenceInfo.DeviceLimit},ExpireTime={licenceInfo.ExpireTime},PCLimit={licenceInfo.PCLimit},TimeLimit={licenceInfo.TimeLimit}");
                RegisterHelper.WriteLog(sb.ToString());

                // The PC count is clamped for display. For example, 5 used with a limit of 3 shows
                // 3, and 0 used shows 1. With a limit of 0, any positive count clamps to 0, but
                // the unlimited text below is shown instead.
                if (pcCount > licenceInfo.PCLimit)
                {
                    pcCount = licenceInfo.PCLimit;
                }
                else if (pcCount == 0)
                {
                    pcCount = 1;
                }

                // A limit of 0 means unlimited. Otherwise the resource is formatted with used and
                // allowed counts, for example 2 and 5. The device count is not clamped the way the
                // PC count is.
                if (licenceInfo.DeviceLimit == 0)
                {
                    InfoModel.RegisterDeviceLimitInfo = Application.Current.TryFindResource("CommonRg_Device_Unlimited").ToString();
                }
                else
                {
                    InfoModel.RegisterDeviceLimitInfo = string.Format(Application.Current.TryFindResource("CommonRg_Device").ToString(), count, licenceInfo.DeviceLimit);
                }
                if (licenceInfo.PCLimit == 0)
                {
                    InfoModel.RegisterPCLimitInfo = Application.Current.TryFindResource("CommonRg_Device_Unlimited").ToString();
                }
                else
                {
                    InfoModel.RegisterPCLimitInfo = string.Format(Application.Current.TryFindResource("CommonRg_Computer").ToString(), pcCount, licenceInfo.PCLimit);
                }

                var expTimeSpan = Weblog.Instance().GetExpiresTime();
                // An expiry of 0 means a lifetime licence. Any other value is read as seconds
                // after the Unix epoch.
                if (expTimeSpan == 0)
                {
                    InfoModel.RegisterExpDate = Application.Current.TryFindResource("CommonRg_LifeTime").ToString();
                }
                else
                {
                    var epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    // The epoch is converted to local time before the seconds are added, so the
                    // shown day is local. For example, 86400 adds exactly one day to that local
                    // epoch.
                    DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(epoch);
                    InfoModel.RegisterExpDate = dt.AddSeconds(expTimeSpan).ToString("yyyy-MM-dd");
                }
            }
            catch (Exception ex)
            {
                RegisterHelper.WriteLog($"GetRegisterInfo exception:{ex.Message} ");
            }
        }

        /// <summary>
        /// May run on the thread that raised the event, such as the check task. It does the Weblog
        /// and helper work there and then blocks on Dispatcher.Invoke for the window changes.
        /// </summary>
        internal void RegisterEvent(object sender, DllWrapper.Register.RegisterResult result)
        {
            RegisterHelper.WriteLog($"RegisterEvent RegisterResult={result}");
            if (result != DllWrapper.Register.RegisterResult.RR_OK)
            {
                // Any result other than RR_OK removes the stored registration first.
                // GetRegisterInfo therefore reads the state after removal.
                Weblog.Instance().RemoveRegisterInfo();
            }
            GetRegisterInfo();
            // RegisterHelper is told about every result, whether or not the user clicked Register.
            RegisterHelper.Instance.OnRegisterStateChanged(result, InfoModel);
            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    switch (result)
                    {
                        case DllWrapper.Register.RegisterResult.RR_OK:
                            if (IsHasClickRegister)
                            {
                                WelcomeString = Application.Current.TryFindResource("CommonRg_registering_Succeed").ToString();
                                RegisterHelper.Instance.RegisterSuccessNaviWebUrl();
                                // Re-reads the licence on the UI thread just before switching to
                                // RegisterSuccess, so InfoModel reflects the completed
                                // registration.
                                GetRegisterInfo();
                                this.RgState = RegisterState.RegisterSuccess;
                            }
                            break;

                        // Both invalid-code results share one message and the RegisterFailed
                        // state. They also undo the left-top increment made in Register.
                        case DllWrapper.Register.RegisterResult.RR_RegCodeInvalid:
                        case DllWrapper.Register.RegisterResult.RR_RegCodeUserNameInvalid:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.RegisterFailed;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_InvaliedCode").ToString();
                                RegisterMinusLeftTopAction?.Invoke();
                            }
                            break;

                        // This and the other BlackOrWithOutAccount cases build their message from
                        // a reason resource plus a continue-using text formatted with the product
                        // name resource.
                        case DllWrapper.Register.RegisterResult.RR_RegCodeExpired:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.BlackOrWithOutAccount;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_register_code_expired").ToString();
                                RegisterErrorInfo += " " + string.Format(Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(),
                                    Application.Current.Resources["CommonRg_ProductName"]);
                            }
                            break;

                        case DllWrapper.Register.RegisterResult.RR_ExceedPCNumberLimit:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.BlackOrWithOutAccount;
                                // The email shown in InfoModel is replaced with whatever the email
                                // box holds now.
                                InfoModel.RegisterEmail = MainViewModel.Instance.EmailAddress;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_register_exceeded_pc_count").ToString();
                                RegisterErrorInfo += " " + string.Format(Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(),
                                    Application.Current.Resources["CommonRg_ProductName"]);
                            }
                            break;

                        case DllWrapper.Register.RegisterResult.RR_RegCodeNoMatchDevice:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.BlackOrWithOutAccount;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_InvaliedCode").ToString();
                                RegisterErrorInfo += " " + string.Format(Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(),
                                    Application.Current.Resources["CommonRg_ProductName"]);
                            }
                            break;

                        case DllWrapper.Register.RegisterResult.RR_RegCodeNotFound:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.BlackOrWithOutAccount;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_register_code_no_record").ToString();
                                RegisterErrorInfo += " " + string.Format(Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(),
                                    Application.Current.Resources["CommonRg_ProductName"]);
                            }
                            break;

                        case DllWrapper.Register.RegisterResult.RR_SpInValide:
                            if (IsHasClickRegister)
                            {
                                // Only the state changes here. RegisterErrorInfo keeps its
                                // previous text.
                                RgState = RegisterState.RegisterOutOffNetWork;
                            }
                            break;

                        case DllWrapper.Register.RegisterResult.RR_ExceedDeviceNumberLimit:
                            if (IsHasClickRegister)
                            {
                                RgState = RegisterState.BlackOrWithOutAccount;
                                // Uses the address captured when registration was accepted, and
                                // also undoes the left-top increment.
                                InfoModel.RegisterEmail = MainViewModel.Instance.InitEmailAddress;
                                RegisterErrorInfo = Application.Current.TryFindResource("CommonRg_register_exceeded_pc_device").ToString();
                                RegisterErrorInfo += " " + string.Format(Application.Current.TryFindResource("CommonRg_ContinueUsing").ToString(),
                                   Application.Current.Resources["CommonRg_ProductName"]);
                                RegisterMinusLeftTopAction?.Invoke();
                            }
                            break;

                        // Unknown and timeout results leave RgState and the error text as they
                        // were. Only the click flag below is cleared.
                        case DllWrapper.Register.RegisterResult.RR_Unknown:
                            break;

                        case DllWrapper.Register.RegisterResult.RR_TimeOut:
                            break;
                    }

                    // Cleared after every handled result, so a later check the user did not start
                    // cannot change the window.
                    IsHasClickRegister = false;
                }
                catch (Exception ex)
                {
                    RegisterHelper.WriteLog($"RegisterEvent exception:{ex.Message} ");
                }
            }
           );
        }
    }

    /// <summary>
    /// Holds the licence details the window displays. GetRegisterInfo fills it, and some
    /// RegisterEvent cases overwrite the email.
    /// </summary>
    public class RegisterInfoModel : BaseModel
    {
        private string _registerEmail;
        public string RegisterEmail
        {
            get { return _registerEmail; }
            set { _registerEmail = value; OnPropertyChanged(p => RegisterEmail); }
        }

        private string _registerVersion;
        public string RegisterVersion
        {
            get
            {
                return _registerVersion;
            }
            set
            {
                _registerVersion = value;
                OnPropertyChanged(p => RegisterVersion);
            }
        }

        private string _registerExpDate;
        public string RegisterExpDate
        {
            get { return _registerExpDate; }
            set { _registerExpDate = value; OnPropertyChanged(p => RegisterExpDate); }
        }

        private bool _isRegisterDeviceInfoVisible = true;
        public bool IsRegisterDeviceInfoVisible
        {
            get { return _isRegisterDeviceInfoVisible; }
            set
            {
                _isRegisterDeviceInfoVisible = value;
                OnPropertyChanged(p => IsRegisterDeviceInfoVisible);
            }
        }

        private bool _isRegisterPCInfoVisible = true;
        public bool IsRegisterPCInfoVisible
        {
            get { return _isRegisterPCInfoVisible; }
            set
            {
                _isRegisterPCInfoVisible = value;
                OnPropertyChanged(p => IsRegisterPCInfoVisible);
            }
        }

        private string _registerDeviceLimitInfo;
        public string RegisterDeviceLimitInfo
        {
            get { return _registerDeviceLimitInfo; }
            set
            {
                _registerDeviceLimitInfo = value;
                OnPropertyChanged(p => RegisterDeviceLimitInfo);
            }
        }

        private string _registerPCLimitInfo;
        public string RegisterPCLimitInfo
        {
            get { return _registerPCLimitInfo; }
            set
            {
                _registerPCLimitInfo = value;
                OnPropertyChanged(p => RegisterPCLimitInfo);
            }
        }

        public int EmailMaxWidth
        {
            get
            {
                // Compares Windows three-letter language names, so a culture matching zh-Hans or
                // zh-TW gets 300, Russian gets 130, and everything else gets 200. The value is
                // recomputed on every read, but no change notification is raised when
                // CurrentLanguage changes.
                int max = 200;
                var currentCulture = MainViewModel.Instance.CurrentLanguage;
                CultureInfo cnZh = new CultureInfo("zh-Hans");
                CultureInfo twZh = new CultureInfo("zh-TW");
                if (cnZh.ThreeLetterWindowsLanguageName == currentCulture.ThreeLetterWindowsLanguageName)
                {
                    max = 300;
                }
                else if (twZh.ThreeLetterWindowsLanguageName == currentCulture.ThreeLetterWindowsLanguageName)
                {
                    max = 300;
                }
                else if ("ru" == currentCulture.TwoLetterISOLanguageName)
                {
                    max = 130;
                }
                return max;
            }
        }
    }
}
