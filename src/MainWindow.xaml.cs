using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace PROScanner
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Devices of the last scan, shown by lvDevices.
        /// </summary>
        List<ProV3DeviceClass> devices = new List<ProV3DeviceClass>();

        /// <summary>
        /// Theme, accent and culture are set up before InitializeComponent, as in Help.
        /// </summary>
        public MainWindow()
        {
            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
            { Source = new Uri(PROScanner.Properties.Settings.Default.Theme, UriKind.Absolute) });
            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
            { Source = new Uri(PROScanner.Properties.Settings.Default.Colors, UriKind.Absolute) });

            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(PROScanner.Properties.Settings.Default.Culture);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(PROScanner.Properties.Settings.Default.Culture);

            SetLanguageDictionary();
            InitializeComponent();
            lvDevices.ItemsSource = devices;
        }
        public void SetLanguageDictionary()
        {
            // As in Help and Settings: any culture other than en-US falls back to Polish, and the
            // dictionary merged last wins.
            string culture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString() == "en-US" ? "en-US" : "pl-PL";
            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
            { Source = new Uri(@"..\Resources\LanguageDictionary." + culture + ".xaml", UriKind.Relative) });
        }
        string Text(string key)
        {
            return (string)FindResource(key);
        }

        private async void btnScan_Click(object sender, RoutedEventArgs e)
        {
            string address = PROScanner.Properties.Settings.Default.ScanAddress;
            int port = PROScanner.Properties.Settings.Default.ScanPort;
            // Answers are awaited for about two seconds on a pool thread, so the window stays live.
            devices = await Task.Run(() => Scanner.Scan(address, port, 2000));
            lvDevices.ItemsSource = devices;

            if (devices.Count == 0)
                MessageBox.Show(this, Text("msgNoDevices"), Title);
            else
                await CheckIsUpdateAvailbleAsync(false);
        }
        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            new Settings().ShowDialog();
        }
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            new Help() { Owner = this }.Show();
        }

        /// <summary>
        /// Reads the update document and fills each device's DescriptionOfUpdate. Help calls it from
        /// a pool thread, so all that touches the window goes through its Dispatcher. With
        /// showResult the user asked, and is told the outcome; a failure is always told.
        /// </summary>
        public async Task CheckIsUpdateAvailbleAsync(bool showResult)
        {
            try
            {
                string url = PROScanner.Properties.Settings.Default.UpdateUrl;
                UpdateData data = await Task.Run(() => UpdateCheck.Load(url));
                Dispatcher.Invoke(() =>
                {
                    int withUpdate = 0;
                    foreach (ProV3DeviceClass device in devices)
                        if (UpdateCheck.Describe(device, data, Text))
                            withUpdate++;
                    // ProV3DeviceClass has no change notification.
                    lvDevices.Items.Refresh();

                    if (showResult)
                        MessageBox.Show(this, devices.Count == 0 ? Text("msgNoDevicesListed")
                            : withUpdate == 0 ? Text("msgNoUpdates") : string.Format(Text("msgUpdates"), withUpdate), Title);
                });
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(() => MessageBox.Show(this, string.Format(Text("msgUpdateError"), ex.Message), Title));
            }
        }
    }
}
