/*
 * Static wrappers over PlayerPrefs for the sound and music switches, the cash and score totals,
 * and the vehicle control mode.
 */
using UnityEngine;

public static class Constants
{
    //Check If Sound Is Enabled
    public static bool isSoundOn()
    {
        // A stored 0 means on, and a missing key also counts as on. Any other stored value turns
        // the sound off.
        return PlayerPrefs.GetInt("sound", 0) == 0;
    }

    //Check If Music Is Enabled 
    public static bool isMusicOn()
    {
        return PlayerPrefs.GetInt("music", 0) == 0;
    }


    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music", val);
    }

    public static void setSound(int val)
    {
        PlayerPrefs.SetInt("sound", val);
    }

    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash", 0);
    }

    /// <summary>
    /// Adds to the stored total rather than replacing it. For example, a total of 300 followed by
    /// SetTotalCash(100) stores 400.
    /// </summary>
    public static void SetTotalCash(int newVal)
    {
        PlayerPrefs.SetInt("TotalCash", GetTotalCash() + newVal);

    }
    public static void ConsumeTotalCash(int consumeCash)
    {
        int finalVal = GetTotalCash() - consumeCash;
        // The balance is clamped at zero. For example, 50 minus 80 stores 0, not -30.
        finalVal = finalVal < 0 ? 0 : finalVal;
        PlayerPrefs.SetInt("TotalCash", finalVal);
    }

    public static int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalScore", 0);
    }

    public static void SetTotalScore(int newVal)
    {
        // Like SetTotalCash, this accumulates: each call adds newVal to the saved score.
        PlayerPrefs.SetInt("TotalScore", GetTotalScore() + newVal);

    }

    public static string GetVehicleControl()
    {
        // Falls back to "tilt" until a control mode has been saved.
        return PlayerPrefs.GetString("VehicleControl", "tilt");
    }

    public static void SetVehicleControl(string newVal)
    {
        PlayerPrefs.SetString("VehicleControl", newVal);

    }

}
