/*
 * Holds only the title and message strings of a Windows Phone popup.
 */
using UnityEngine;

public class BaseWP8Popup : MonoBehaviour {
    public string title;
    public string message;
}
