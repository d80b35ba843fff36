// Stand-in for NGUI's UIInput: an input field with its text, hint text and submit listeners.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string value = "";
    public string defaultText = "";
    public int characterLimit;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
}
