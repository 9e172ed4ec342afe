using UnityEngine;

/// <summary>
/// The info panel opened from the settings.
/// </summary>
public class InfoBlurControllerScript : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
