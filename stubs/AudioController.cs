// Stand-in for ClockStone's AudioController (an asset-store audio manager): no sound is played.
// It keeps the ids last played and the category volumes so that a host can read them.
using System.Collections.Generic;

public static class AudioController
{
    public static readonly List<string> Played = new List<string>();
    public static readonly Dictionary<string, float> CategoryVolume = new Dictionary<string, float>();

    public static void Play(string audioID)
    {
        Played.Add(audioID);
        if (Played.Count > 50)
            Played.RemoveAt(0);
    }

    public static void Stop(string audioID)
    {
    }

    public static void SetCategoryVolume(string category, float volume)
    {
        CategoryVolume[category] = volume;
    }
}
