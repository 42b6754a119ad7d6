namespace CommonLibrary
{
    /// <summary>
    /// 作業状態
    /// </summary>
    public class WorkingState
    {
    }
}
