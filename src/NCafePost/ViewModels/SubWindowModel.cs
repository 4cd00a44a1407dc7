/*
 * Hosts the post-writing page in a sub-window. Each constructor builds a PostWriteViewModel from
 * the main window model, keeps it typed in _writeSettingViewModel and exposes it as
 * writeViewModel.
 */
using NCafePost.Model.WorkModel;

namespace NCafePost.ViewModels
{
    public   class SubWindowModel : ObservableObject
    {
        private IPageViewModel _writeViewModel;
        public IPageViewModel writeViewModel
        {
            get
            {
                return _writeViewModel;
            }
            set
            {
                // Raises the change only when a different instance is assigned, so setting the
                // same page again does not refresh the view.
                if (_writeViewModel != value)
                {
                    _writeViewModel = value;
                    OnPropertyChanged("writeViewModel");
                }
            }
        }
        public MainWindowModel _senderViewModel = null;
        public PostWriteViewModel _writeSettingViewModel = null;

        public SubWindowModel(MainWindowModel senderViewModel)
        {
            _senderViewModel = senderViewModel;
            _writeSettingViewModel = new PostWriteViewModel(_senderViewModel);
            writeViewModel = _writeSettingViewModel;
        }

        /// <summary>
        /// Same as the other constructor, but passes the given Joonggonara through to the
        /// PostWriteViewModel.
        /// </summary>
        public SubWindowModel(MainWindowModel senderViewModel, Joonggonara write)
        {
            _senderViewModel = senderViewModel;
            _writeSettingViewModel = new PostWriteViewModel(_senderViewModel, write);
            writeViewModel = _writeSettingViewModel;
        }
    }
}
