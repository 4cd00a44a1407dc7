/*
 * Provides the notice page model, selected at page index 6. Its constructor and Initialize have
 * empty bodies, so it carries no data and only reports a fixed name.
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
    /// <summary> 공지사항 화면 </summary>
    public class NoticeViewModel : ObservableObject, IPageViewModel
    {
        public string Name
        {
            get
            {
                return "NoticeViewModel";
            }
        }

        /// <summary> 공지사항 데이터 초기화 </summary>
        public void Initialize()
        {            

        }

        #region 생성자
        public NoticeViewModel()
        {

        }
        #endregion
    }
}
