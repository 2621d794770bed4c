public static class AudioSystem
{
    // True while a window (the draw result) keeps the background music off.
    public static bool DisableBGM;
}
