/// <summary>
/// Game state shared between the menu and the play scenes; it lives for the whole run.
/// </summary>
public static class GlobalConstant
{
    public static int money;
    // Mode numbers: 1 chase, 2 drive, 3 shoot, 4 race, 5 fight, 6 open world, 7 stunt.
    public static int Mode;
    // The reward a rewarded ad pays; 5 is coins.
    public static int watchVideo;
    public static int currentLevel;
    public static int vehicleType;

    public static bool isGameOver;
    public static bool isGameSuccess;
    public static bool FlyingPos;
    public static bool runOnFire;
    public static bool policeManActive;
    public static bool inCar;
    public static bool isOutofCarnearobj;
    public static bool isAttack;
}
