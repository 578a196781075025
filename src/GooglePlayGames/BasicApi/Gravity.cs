namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Gravity identifiers to be used with <see
    /// cref="GameServices.SetGravityForPopups"/>.
    /// </summary>
    /// See also:
    /// http://developer.android.com/reference/android/R.attr.html#gravity
    public enum Gravity
    {
        /// <summary>
        /// Values match Android Gravity constants; TOP | CENTER_HORIZONTAL gives 0x31.
        /// </summary>
        TOP = 0x30,
        BOTTOM = 0x50,
        LEFT = 0x03,
        RIGHT = 0x05,
        CENTER_HORIZONTAL = 0x01
    }
}
