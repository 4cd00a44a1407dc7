namespace NCafePost.ViewModels
{
    /// <summary> 메인 윈도우에 표시되는 페이지 </summary>
    public interface IPageViewModel
    {
        string Name { get; }
    }
}
