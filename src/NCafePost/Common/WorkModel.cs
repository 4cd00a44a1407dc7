namespace DalleVik_Register.Common
{
    /// <summary> 메인 윈도우의 작업 정보 (MainWindowModel.Worker) </summary>
    public class WorkModel
    {
    }
}
