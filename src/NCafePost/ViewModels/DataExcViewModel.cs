/*
 * Provides the data page model, selected at page index 3. It builds the options/nickname page,
 * which the view hands to MainWindowModel.ChangePageCommand, and opens the post-writing window.
 */
using System.Windows.Input;
using NCafePost.WindowView;

namespace NCafePost.ViewModels
{
    /// <summary> 데이터관리 화면 </summary>
    public class DataExcViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowModel _mainWindowModel;
        public string Name
        {
            get
            {
                return "DataExcViewModel";
            }
        }

        /// <summary> 옵션/닉네임 화면 </summary>
        public OptionBoxViewModel OptionBoxViewModel { get; set; } = null;

        #region 생성자
        public DataExcViewModel(MainWindowModel mainWindowModel)
        {
            this._mainWindowModel = mainWindowModel;
            this.OptionBoxViewModel = new OptionBoxViewModel(mainWindowModel);
        }
        #endregion

        #region 명령
        private ICommand _PostWriteCommand;

        /// <summary> 글쓰기 창 열기 명령 </summary>
        public ICommand PostWriteCommand
        {
            get
            {
                return _PostWriteCommand ?? (_PostWriteCommand = new RelayCommand(param => this.PostWrite()));
            }
        }
        #endregion

        #region 메서드
        /// <summary> 글쓰기 창 열기 </summary>
        public void PostWrite()
        {
            if (Module_Main._SubWindow != null)
            {
                Module_Main._SubWindow.Activate();
                return;
            }

            Module_Main._SubWindow = new SubWindow { Owner = Module_Main._MainWindow, DataContext = new SubWindowModel(_mainWindowModel) };
            // 닫힌 창은 트레이의 보이기 명령이 건드리지 않도록 비운다.
            Module_Main._SubWindow.Closed += (s, e) => Module_Main._SubWindow = null;
            Module_Main._SubWindow.Show();
        }
        #endregion
    }
}
