/*
 * Holds one chat bubble's text fields, images, time label and timestamp.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatListObject : MonoBehaviour {
    public Text parentText;
    public Image chatbarImage;
    public Text childText;
    public Image userImage;
    public Text childTextTime;
    public long date;
}
