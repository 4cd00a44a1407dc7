using System.Windows;

namespace NCafePost.WindowView
{
    /// <summary> 글쓰기 창 (SubWindowModel) </summary>
    public partial class SubWindow : Window
    {
        public SubWindow()
        {
            InitializeComponent();
        }
    }
}
