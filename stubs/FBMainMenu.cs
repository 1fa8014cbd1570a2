// A stand-in for the Facebook sharing plug-in: sharing is not available here.
using System;
using UnityEngine;

public class FBMainMenu : MonoBehaviour
{
    public static FBMainMenu Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShareNew()
    {
        Console.WriteLine("Sharing is not available here");
    }
}
