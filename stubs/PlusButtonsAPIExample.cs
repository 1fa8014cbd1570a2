// A stand-in for the cross-promotion buttons plug-in: it says whether its buttons show.
using System;
using UnityEngine;

public class PlusButtonsAPIExample : MonoBehaviour
{
    public static PlusButtonsAPIExample mee;

    void Awake()
    {
        mee = this;
    }

    public void ShoweButtons()
    {
        Console.WriteLine("More games buttons show");
    }

    public void HideButtons()
    {
        Console.WriteLine("More games buttons hide");
    }
}
