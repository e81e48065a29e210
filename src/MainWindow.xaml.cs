using System.Windows;

namespace LauncherMAMP
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Declared as the startup window, but OnStartup shuts the application down right after the
        /// launch.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
