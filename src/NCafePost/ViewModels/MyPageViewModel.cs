/*
 * Provides the account page model, selected at page index 1. It keeps a reference to the main
 * window model and reports a fixed name.
 */
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NCafePost.Common;
using NCafePost.Model;
using NCafePost.ViewModels;
using System.Net.NetworkInformation;
using System.Windows;

namespace NCafePost.ViewModels
{
    /// <summary> 계정변경 화면 </summary>
    public class MyPageViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowModel _mainWindowModel;
        public string Name
        {
            get
            {
                return "MyPageViewModel";
            }
        }

        #region 생성자
        public MyPageViewModel(MainWindowModel mainWindowModel)
        {
            this._mainWindowModel = mainWindowModel;
        }
        #endregion        
    }
}
