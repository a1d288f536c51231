namespace Lanrono.World
{
    /// <summary>
    /// The names of the values that scenes share through the <see cref="Library"/>.
    /// </summary>
    public enum LibValue
    {
        _2,
        _100,
        HSVHue,
        Snazz,
    }
}
