public static class Constants
{
    /// <summary>
    /// Index of the selected character, 0 to 4.
    /// </summary>
    public static int HorseIndex;
}
