using UnityEngine;

/// <summary>
/// The whale; its key input is taken away while the game is paused.
/// </summary>
public class BallenaScript : MonoBehaviour
{
    public bool keysEnabled = true;

    public void EnableKeys(bool enable)
    {
        keysEnabled = enable;
    }
}
