// Stand-in for the Tapsell ad service: answers from two settings, whether a video is available and the award it pays.
using System;

public class TapsellDeveloper
{
    static TapsellDeveloper instance = new TapsellDeveloper();
    public string key;

    public static TapsellDeveloper getInstance()
    {
        return instance;
    }

    public void setKey(string key)
    {
        this.key = key;
    }
}

public class DeveloperCtaInterface
{
    public const int VIDEO_PLAY = 1;
    static DeveloperCtaInterface instance = new DeveloperCtaInterface();
    public static bool videoAvailable = true;
    public static int award = 5;

    public static DeveloperCtaInterface getInstance()
    {
        return instance;
    }

    public void checkCtaAvailability(int type, int minAward, bool cached, Action<bool, bool> callback)
    {
        callback(true, videoAvailable);
    }

    public void showNewCta(int type, int minAward, Action<bool, bool, int> callback)
    {
        callback(true, videoAvailable, videoAvailable ? award : 0);
    }
}
