using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Tools;

namespace NCafePost.WindowView
{
    /// <summary> 메인 윈도우 (MainWindowModel) </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary> 테두리 없는 창을 타이틀바로 끌어서 옮긴다. </summary>
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ContorlsEvent.ReleaseCapture();
            ContorlsEvent.SendMessage(new WindowInteropHelper(this).Handle, ContorlsEvent.WM_NCLBUTTONDOWN, ContorlsEvent.HT_CAPTION, 0);
        }
    }
}
