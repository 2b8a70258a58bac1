using System.Windows;

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// Stand-in for MahApps.Metro's MetroWindow (the package is not served here): a plain Window
    /// that takes its background and text from the merged BaseLight/BaseDark dictionary and its
    /// border from the merged accent dictionary, so the saved theme and accent show.
    /// </summary>
    public class MetroWindow : Window
    {
        public MetroWindow()
        {
            SetResourceReference(BackgroundProperty, "WindowBackgroundBrush");
            SetResourceReference(ForegroundProperty, "WindowForegroundBrush");
            SetResourceReference(BorderBrushProperty, "AccentBrush");
            BorderThickness = new Thickness(2);
        }
    }
}
