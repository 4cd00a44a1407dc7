namespace NCafePost.Model.WorkModel
{
    /// <summary> 글쓰기 창에 넘기는 게시글 작업 정보 </summary>
    public class Joonggonara
    {
    }
}
