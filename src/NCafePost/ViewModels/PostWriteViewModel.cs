/*
 * Provides the post-writing page shown in the sub-window through SubWindowModel.writeViewModel.
 */
using NCafePost.Model.WorkModel;

namespace NCafePost.ViewModels
{
    /// <summary> 글쓰기 화면 </summary>
    public class PostWriteViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowModel _mainWindowModel;
        private Joonggonara _write;
        public string Name
        {
            get
            {
                return "PostWriteViewModel";
            }
        }

        #region 생성자
        public PostWriteViewModel(MainWindowModel mainWindowModel)
        {
            this._mainWindowModel = mainWindowModel;
        }

        public PostWriteViewModel(MainWindowModel mainWindowModel, Joonggonara write)
        {
            this._mainWindowModel = mainWindowModel;
            this._write = write;
        }
        #endregion
    }
}
