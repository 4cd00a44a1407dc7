using System.Windows;

namespace NCafePost.WindowView
{
    /// <summary> 메시지 박스 (Module_Main.ShowMessageBox) </summary>
    public partial class Win_MessageBox : Window
    {
        public Win_MessageBox()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
