using UnityEngine;

/// <summary>
/// Plays the coin animation while the coin counter climbs.
/// </summary>
public class GanarMonedasScript : MonoBehaviour
{
    public void StartAnimation()
    {
        GetComponent<Animator>().enabled = true;
    }

    public void StopAnimation()
    {
        GetComponent<Animator>().enabled = false;
    }
}
