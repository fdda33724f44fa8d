/// <summary>
/// Upgrade values, one per character item, read by DragonAnimationCotroller.setBreathSpeed.
/// </summary>
public static class UserPrefs
{
    public static int Item1Jump;
    public static int Item2Jump;
    public static int Item3Jump;
    public static int Item4Jump;
    public static int Item5Jump;
}
