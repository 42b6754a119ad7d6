namespace CommonLibrary
{
    /// <summary>
    /// オブジェクトの種類
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// The only member, so it is value 0, which is also what an unset field holds.
        /// </summary>
        Object,
    }
}
