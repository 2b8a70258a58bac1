/*
 * Help window: it applies the saved theme, accent colors and culture, then loads the matching
 * language dictionary before building its controls. It can close itself or start an update check
 * on the main window.
 */
using MahApps.Metro.Controls;
using System;
using System.Linq;


namespace PROScanner
{
    /// <summary>
    /// Interaction logic for Help.xaml
    /// </summary>
    public partial class Help : MetroWindow
    {
        public Help()
        {
            // The theme and color dictionaries are merged before InitializeComponent so that
            // resource lookups made while the XAML loads can resolve against them.
            this.Resources.MergedDictionaries.Add(new System.Windows.ResourceDictionary()
            { Source = new Uri(PROScanner.Properties.Settings.Default.Theme, UriKind.Absolute) });
            this.Resources.MergedDictionaries.Add(new System.Windows.ResourceDictionary()
            { Source = new Uri(PROScanner.Properties.Settings.Default.Colors, UriKind.Absolute) });

            // The culture must be set before SetLanguageDictionary, which chooses its file from
            // CurrentCulture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(PROScanner.Properties.Settings.Default.Culture);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(PROScanner.Properties.Settings.Default.Culture);

            SetLanguageDictionary();
            InitializeComponent();
        }
        public void SetLanguageDictionary()
        {
            System.Windows.ResourceDictionary dict = new System.Windows.ResourceDictionary();
            // Only pl-PL and en-US have their own dictionaries; any other culture, for example
            // de-DE, falls back to the Polish file.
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
        private void btnCloseHelp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnUpdate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Picks the first open MainWindow instance, if any, from the application's window
            // list.
            var win = System.Windows.Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
            // The check runs on a thread-pool thread, and the returned task is not awaited, so the
            // click handler returns at once; true is passed as the method's single argument.
            System.Threading.Tasks.Task.Run(() => { win.CheckIsUpdateAvailbleAsync(true); });
        }
    }
}
