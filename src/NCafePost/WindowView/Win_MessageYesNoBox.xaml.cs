using System.Windows;

namespace NCafePost.WindowView
{
    /// <summary> 예/아니오 박스 (Module_Main.ShowMessageBoxYesNo), 답은 Module_Main.MessageBox </summary>
    public partial class Win_MessageYesNoBox : Window
    {
        public Win_MessageYesNoBox()
        {
            InitializeComponent();
            // 아니오나 창 닫기는 false 로 남는다.
            Module_Main.MessageBox = false;
        }

        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            Module_Main.MessageBox = true;
            Close();
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
