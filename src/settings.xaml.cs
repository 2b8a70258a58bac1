/*
 * Settings window for language, light or dark base theme, and accent color. The constructor
 * applies the saved settings, builds the controls and selects the combo items that match them.
 * Language changes apply at once to this window and the main window, while theme and color choices
 * are only recorded in two fields. Save writes culture, colors and theme to the application
 * settings; Cancel restores the saved culture and reloads the language dictionaries.
 */
using MahApps.Metro.Controls;
using System;

namespace PROScanner
{
    /// <summary>
    /// Interaction logic for settings.xaml
    /// </summary>
    public partial class Settings : MetroWindow
    {
        /// <summary>
        /// Accent name such as "Red", filled by cboColors_SelectionChanged and read when saving.
        /// </summary>
        string colorStr;
        /// <summary>
        /// "Light" or "Dark", filled by cboTheme_SelectionChanged and read when saving.
        /// </summary>
        string themeStr;

        /// <summary>
        /// Values are used directly as combo box indexes, so their order must match the order of
        /// the items in cboColors.
        /// </summary>
        private enum eColor
        {
            red = 0,
            green = 1,
            blue = 2,
            purple = 3,
            orange = 4,
            magenta = 5
        }
        /// <summary>
        /// Used as indexes into cboTheme, so light must stay item 0 and dark item 1.
        /// </summary>
        private enum eTheme
        {
            light = 0,
            dark = 1
        }

        public Settings()
        {
            this.Resources.MergedDictionaries.Add(new System.Windows.ResourceDictionary()
            {
                Source = new Uri(PROScanner.Properties.Settings.Default.Theme, UriKind.Absolute)
            });

            this.Resources.MergedDictionaries.Add(new System.Windows.ResourceDictionary()
            {
                Source = new Uri(PROScanner.Properties.Settings.Default.Colors, UriKind.Absolute)
            });

            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(PROScanner.Properties.Settings.Default.Culture);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(PROScanner.Properties.Settings.Default.Culture);

            SetLanguageDictionary();
            // Setting SelectedIndex below raises SelectionChanged for any handler attached to it,
            // so these assignments can also run the selection handlers.
            InitializeComponent();

            //Change Language
            switch (PROScanner.Properties.Settings.Default.Culture)
            {
                case "pl-PL":
                    cboLanguage.SelectedIndex = 0;
                    break;
                case "en-US":
                    cboLanguage.SelectedIndex = 1;
                    break;
                default:
                    cboLanguage.SelectedIndex = 0;
                    break;
            }

            //Change Theme - Dark / Light
            string savedTheme = PROScanner.Properties.Settings.Default.Theme;
            // The saved value is a full pack URI; only its ending is compared, so
            // ".../BaseDark.xaml" selects index 1. If neither ending matches, the selection is
            // left as it is.
            if (savedTheme.EndsWith("Light.xaml"))
                cboTheme.SelectedIndex = (int)eTheme.light;
            else if (savedTheme.EndsWith("Dark.xaml"))
                cboTheme.SelectedIndex = (int)eTheme.dark;

            //Change Colors - Magenta, Red, Green, Blue, Purple, Orange
            string savedColors = PROScanner.Properties.Settings.Default.Colors;
            // Each suffix is distinct, so the order of these checks does not change the result; an
            // unknown ending leaves the selection untouched.
            if (savedColors.EndsWith("Magenta.xaml"))
                cboColors.SelectedIndex = (int)eColor.magenta;
            else if (savedColors.EndsWith("Red.xaml"))
                cboColors.SelectedIndex = (int)eColor.red;
            else if (savedColors.EndsWith("Green.xaml"))
                cboColors.SelectedIndex = (int)eColor.green;
            else if (savedColors.EndsWith("Blue.xaml"))
                cboColors.SelectedIndex = (int)eColor.blue;
            else if (savedColors.EndsWith("Purple.xaml"))
                cboColors.SelectedIndex = (int)eColor.purple;
            else if (savedColors.EndsWith("Orange.xaml"))
                cboColors.SelectedIndex = (int)eColor.orange;


            // Makes the main window the owner of this dialog.
            this.Owner = System.Windows.Application.Current.MainWindow;


        }

        //Change Language
        private void cboLanguage_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Only the thread's cultures change here; nothing is stored until Save.
            if (cboLanguage.SelectedIndex == 0)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pl-PL");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pl-PL");
            }
            else if (cboLanguage.SelectedIndex == 1)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            }

            // Each call appends another dictionary, and WPF resolves keys from the most recently
            // merged one, so the new language takes precedence.
            SetLanguageDictionary();
            ((MainWindow)System.Windows.Application.Current.MainWindow).SetLanguageDictionary();
        }
        private void btnCancelAppSetting_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            /* restore current culture to initial */
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(PROScanner.Properties.Settings.Default.Culture);
            // Undoes any live language change made through cboLanguage_SelectionChanged, since
            // that handler altered the thread culture without saving it.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(PROScanner.Properties.Settings.Default.Culture);

            SetLanguageDictionary();
            ((MainWindow)System.Windows.Application.Current.MainWindow).SetLanguageDictionary();
            this.Close();
        }
        private void btnSaveAppSetting_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            /* store current culture to settings */
            PROScanner.Properties.Settings.Default.Culture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();

            /* Theme */
            PROScanner.Properties.Settings.Default.Colors = @"pack://application:,,,/MahApps.Metro;component/Styles/Accents/" + colorStr + ".xaml";
            // The URI is built by concatenation, so themeStr "Dark" gives
            // ".../Styles/Accents/BaseDark.xaml" and colorStr "Red" gives
            // ".../Styles/Accents/Red.xaml".
            PROScanner.Properties.Settings.Default.Theme = @"pack://application:,,,/MahApps.Metro;component/Styles/Accents/Base" + (themeStr) + ".xaml";

            // The stored theme and colors are read again by the window constructors, which merge
            // them when each window is created.
            PROScanner.Properties.Settings.Default.Save();
            this.Close();
        }
        public void SetLanguageDictionary()
        {
            System.Windows.ResourceDictionary dict = new System.Windows.ResourceDictionary();
            switch (System.Threading.Thread.CurrentThread.CurrentCulture.ToString())
            {
                case "pl-PL":
                    dict.Source = new Uri(@"..\Resources\LanguageDictionary.pl-PL.xaml", UriKind.Relative);
                    break;
                case "en-US":
                    dict.Source = new Uri(@"..\Resources\LanguageDictionary.en-US.xaml", UriKind.Relative);
                    break;
                default:
                    dict.Source = new Uri(@"..\Resources\LanguageDictionary.pl-PL.xaml", UriKind.Relative);
                    break;
            }
            this.Resources.MergedDictionaries.Add(dict);
        }
        private void cboTheme_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Any index other than 0 or 1 leaves themeStr unchanged.
            switch (cboTheme.SelectedIndex)
            {
                case (int)eTheme.light:
                    themeStr = "Light";
                    break;
                case (int)eTheme.dark:
                    themeStr = "Dark";
                    break;
            }
        }
        private void cboColors_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            switch (cboColors.SelectedIndex)
            {
                case (int)eColor.red:
                    colorStr = "Red";
                    break;
                case (int)eColor.green:
                    colorStr = "Green";
                    break;
                case (int)eColor.blue:
                    colorStr = "Blue";
                    break;
                case (int)eColor.purple:
                    colorStr = "Purple";
                    break;
                case (int)eColor.orange:
                    colorStr = "Orange";
                    break;
                case (int)eColor.magenta:
                    colorStr = "Magenta";
                    break;
                // An index of -1 or one outside the enum also yields "Magenta".
                default:
                    colorStr = "Magenta";
                    break;
            }
        }

    }
}
