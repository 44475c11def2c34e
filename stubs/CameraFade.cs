// Stand-in for CameraFade, a screen-fade effect: it prints the fade it is asked for.
using System;
using UnityEngine;

public class CameraFade
{
    public static void StartAlphaFade(Color color, bool isFadeIn, float time)
    {
        Console.WriteLine("> CameraFade.StartAlphaFade " + color + (isFadeIn ? " in " : " out ") + time + " s");
    }
}
