namespace CommonLibrary.Print
{
    /// <summary>
    /// デザインサイズ
    /// </summary>
    public enum DesignSize
    {
        /// <summary>
        /// The only member, so it is value 0 and the value of an unset field.
        /// </summary>
        DesignSize10X15,
    }
}
