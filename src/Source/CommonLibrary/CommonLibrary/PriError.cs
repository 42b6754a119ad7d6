namespace CommonLibrary
{
    /// <summary>
    /// エラーID
    /// </summary>
    public enum ErrorID
    {
        /// <summary>
        /// NoError is 0, so a default ErrorID reads as success.
        /// </summary>
        NoError,
        LoadFailed,
        SaveFailed,
        BadFile,
        /// <summary>
        /// Returned by Save when it is given null.
        /// </summary>
        ArgNull,
    }

    /// <summary>
    /// 処理結果のエラー情報
    /// </summary>
    public class PriError
    {
        public ErrorID errorID;     // 結果のエラーID

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PriError(ErrorID errorID)
        {
            this.errorID = errorID;
        }
    }
}
