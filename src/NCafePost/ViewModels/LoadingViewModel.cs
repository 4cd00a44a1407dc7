/*
 * Supplies the page model shown while a login is running, selected at page index 2. It holds no
 * state and only reports a fixed name.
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
    /// <summary> 로딩 화면 </summary>
    public class LoadingViewModel : ObservableObject, IPageViewModel
    {
        public string Name
        {
            get
            {
                return "LoadingViewModel";
            }
        }        

        #region 생성자
        public LoadingViewModel()
        {
           
        }
        #endregion  
    }
}
