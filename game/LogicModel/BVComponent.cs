namespace LogicModel
{
    /// <summary>
    /// Component of a binary vector.
    /// </summary>
    public enum BVComponent : byte
    {
        zero = 0,
        one = 1,
    }
}
