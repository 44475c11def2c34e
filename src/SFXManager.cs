using UnityEngine;

public class SFXManager
{
    ///<summary>
    ///	SFXManager: the sound effects, each played from the clip of its name.
    ///</summary>
    public enum eSFX { UI_Button, UI_Toggle_Button_On };

    // Made by the menu at start
    public static AudioSource cameraAS;

    public static void PutSound(eSFX sfx, AudioSource source)
    {
        source.PlayOneShot(Resources.Load<AudioClip>(sfx.ToString()));
    }
}
