/*
 * Provides the account-recovery page model, selected at page index 5.
 */
namespace NCafePost.ViewModels
{
    /// <summary> 계정찾기 화면 </summary>
    public class PwdSearchViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowModel _mainWindowModel;
        public string Name
        {
            get
            {
                return "PwdSearchViewModel";
            }
        }

        #region 생성자
        public PwdSearchViewModel(MainWindowModel mainWindowModel)
        {
            this._mainWindowModel = mainWindowModel;
        }
        #endregion
    }
}
