/// <summary>
/// Static state shared by every scene. LockNumber1 to LockNumber44 are the collection's items, 0 or 1
/// each.
/// </summary>
public static class GameConst
{
    /// <summary>
    /// These statics belong to no object, so they keep their values when Engine.Frame destroys the
    /// scene's objects on a load; they all start at false or 0.
    /// </summary>
    public static bool isJi;
    public static bool isphone;
    public static bool isPlaying;
    public static bool MovieBj;
    public static int MovieEndIndex;
    /// <summary>
    /// These are 44 separate fields numbered 1 to 44, not an array, so code must name each one and
    /// cannot reach them by index. They are declared as floats.
    /// </summary>
    public static float LockNumber1;
    public static float LockNumber2;
    public static float LockNumber3;
    public static float LockNumber4;
    public static float LockNumber5;
    public static float LockNumber6;
    public static float LockNumber7;
    public static float LockNumber8;
    public static float LockNumber9;
    public static float LockNumber10;
    public static float LockNumber11;
    public static float LockNumber12;
    public static float LockNumber13;
    public static float LockNumber14;
    public static float LockNumber15;
    public static float LockNumber16;
    public static float LockNumber17;
    public static float LockNumber18;
    public static float LockNumber19;
    public static float LockNumber20;
    public static float LockNumber21;
    public static float LockNumber22;
    public static float LockNumber23;
    public static float LockNumber24;
    public static float LockNumber25;
    public static float LockNumber26;
    public static float LockNumber27;
    public static float LockNumber28;
    public static float LockNumber29;
    public static float LockNumber30;
    public static float LockNumber31;
    public static float LockNumber32;
    public static float LockNumber33;
    public static float LockNumber34;
    public static float LockNumber35;
    public static float LockNumber36;
    public static float LockNumber37;
    public static float LockNumber38;
    public static float LockNumber39;
    public static float LockNumber40;
    public static float LockNumber41;
    public static float LockNumber42;
    public static float LockNumber43;
    public static float LockNumber44;
}
