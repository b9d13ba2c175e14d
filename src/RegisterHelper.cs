using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using CommonRegister.Helpers;
using CommonRegister.ViewModels;
using CommonRegister.Views;
using DllWrapper.Register;
using DllWrapper.Weblog;

namespace CommonRegister
{
    public class RegisterHelper
    {
        private static RegisterHelper _instance = null;

        // The dictionaries this class merged into the application's resources.
        private static ResourceDictionary _languageDictionary;
        private static ResourceDictionary _assetsDictionary;

        public static RegisterHelper Instance
        {
            get
            {
                Interlocked.CompareExchange(ref _instance, new RegisterHelper(), null);
                return _instance;
            }
        }

        // The host program subscribes to these; the library opens no pages of its own.
        public event Action BuyProductAction;
        public event Action SupportAction;
        public event Action RegisterQueryAction;
        public event Action RegisterSuccessAction;
        public event Action UnRegisterSuccessAction;
        public event Action<RegisterResult, RegisterInfoModel> RegisterStateChangedAction;

        internal void BuyProduct()
        {
            BuyProductAction?.Invoke();
        }

        internal void Support()
        {
            SupportAction?.Invoke();
        }

        internal void RegisterQuery()
        {
            RegisterQueryAction?.Invoke();
        }

        internal void RegisterSuccessNaviWebUrl()
        {
            RegisterSuccessAction?.Invoke();
        }

        internal void UnRegisterSuccess()
        {
            UnRegisterSuccessAction?.Invoke();
        }

        internal void OnRegisterStateChanged(RegisterResult result, RegisterInfoModel info)
        {
            RegisterStateChangedAction?.Invoke(result, info);
        }

        /// <summary>
        /// The brush for a colour such as "#FF841B"; null for an empty or unknown one.
        /// </summary>
        internal static Brush GetColorBrush(BrushConverter brushConverter, string color)
        {
            if (string.IsNullOrEmpty(color))
            {
                return null;
            }

            try
            {
                return brushConverter.ConvertFromString(color) as Brush;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// Merges Languages/culture name.xaml, or en-US.xaml when there is none for the culture, in
        /// place of the language merged before.
        /// </summary>
        public static void InitLanguageResource(CultureInfo culture)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ResourceDictionary dictionary;
                try
                {
                    dictionary = new ResourceDictionary { Source = ComponentUri("Languages/" + culture.Name + ".xaml") };
                }
                catch (IOException)
                {
                    dictionary = new ResourceDictionary { Source = ComponentUri("Languages/en-US.xaml") };
                }

                var merged = Application.Current.Resources.MergedDictionaries;
                merged.Remove(_languageDictionary);
                merged.Add(dictionary);
                _languageDictionary = dictionary;
            }));
        }

        /// <summary>
        /// Merges the default colours and font size once; values that DesignColorOrFont sets in
        /// the application's own resources win over them.
        /// </summary>
        public static void InitResourceAssets()
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (_assetsDictionary == null)
                {
                    _assetsDictionary = new ResourceDictionary { Source = ComponentUri("Resource/ResourceAssets.xaml") };
                    Application.Current.Resources.MergedDictionaries.Add(_assetsDictionary);
                }
            }));
        }

        private static Uri ComponentUri(string path)
        {
            return new Uri("pack://application:,,,/CommonRegister;component/" + path, UriKind.Absolute);
        }

        internal static void WriteLog(string log)
        {
            LogHelper.WriteLog("RegisterHelper Log:" + log);
        }

        public void ShowRegisterWin(CultureInfo culture, string productName, Window owner = null)
        {
            // The resources are set before the view is created so its lookups find them.
            InitLanguageResource(culture);
            InitResourceAssets();

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    var viewModel = MainViewModel.Instance;
                    viewModel.ProductName = productName;
                    // RegisterEvent and ChangeAccount read the product name from the resources.
                    Application.Current.Resources["CommonRg_ProductName"] = productName;
                    viewModel.CurrentLanguage = culture;
                    viewModel.ImgSource = ImageHelper.ImageSourceFromPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resource\icon.png"));
                    viewModel.WelcomeString = string.Format(Application.Current.TryFindResource("CommonRg_WelcomeUse").ToString(), productName);

                    // A stored registration is shown read-only; otherwise the input is empty.
                    viewModel.RgState = RegisterState.CanRegister;
                    if (!string.IsNullOrEmpty(Weblog.Instance().GetRegCode()))
                    {
                        viewModel.SetRegisterState();
                    }
                    else
                    {
                        viewModel.SetUnRegisterState();
                    }
                    viewModel.GetRegisterInfo();

                    var registerView = new RegisterView();
                    registerView.DataContext = viewModel;
                    if (culture.TwoLetterISOLanguageName == "ar")
                    {
                        registerView.FlowDirection = FlowDirection.RightToLeft;
                    }
                    if (owner != null)
                    {
                        registerView.Owner = owner;
                    }
                    // Blocks until the window closes.
                    registerView.ShowDialog();
                }
                catch (Exception ex)
                {
                    WriteLog($"ShowRegisterWin exception:{ex.Message} ");
                }
            }));
        }
    }
}
