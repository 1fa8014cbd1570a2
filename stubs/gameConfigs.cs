// A stand-in for the ad network plug-in: it names the page that asked for an ad, and shows none.
using System;
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
    public static gameConfigs mee;
    public const string MENU_page = "MENU";
    public const string INGAME_page = "INGAME";
    public const string LEVELCOMPLETE_page = "LEVELCOMPLETE";

    // The PlayerPrefs key that the no-ads purchase sets to "true".
    public const string NoAdsDone = "NoAdsDone";

    void Awake()
    {
        mee = this;
    }

    public void runActions(string page, int count)
    {
        Console.WriteLine("Ad asked for page " + page);
    }
}
