/// <summary>
/// The game's state, shared by the scripts.
/// </summary>
public static class Global
{
    public static bool isleveleClear;
    public static bool isPause;
    public static bool attack;
    public static bool isSucess;
    public static bool isZoom;
    public static bool isFire;
    public static float playerHealth = 100;
}
