namespace CommonLibrary.ObjectBase
{
    /// <summary>
    /// デザインに配置するイメージオブジェクト
    /// </summary>
    public class ImageObjectsBase : PhotoBase
    {
    }
}
