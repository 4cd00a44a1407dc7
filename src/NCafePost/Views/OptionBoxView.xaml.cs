using System.Windows.Controls;

namespace NCafePost.Views
{
    /// <summary> 옵션 / 닉네임 화면 </summary>
    public partial class OptionBoxView : UserControl
    {
        public OptionBoxView()
        {
            InitializeComponent();
        }
    }
}
