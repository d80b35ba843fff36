/*
 * Fills the sibling UILabel, at play start, with the localized Format string after its {0} is
 * filled with an empty string and the chosen text case is applied.
 */
using UnityEngine;
using UnityEngine.Serialization;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
[DisallowMultipleComponent]
public class LocalizeBinding : MonoBehaviour
{
    [InspectorReadOnly]
    public UILabel label;
    /// <summary>
    /// FormerlySerializedAs keeps values that were saved under the field's earlier name "format".
    /// </summary>
    [FormerlySerializedAs("format")]
    public string Format = "{0}";

    public TextCase textCase;

    /// <summary>
    /// Goes through localization on every read, so a change to Format takes effect on the next
    /// read.
    /// </summary>
    protected string LocalizedFormat
    {
        get
        {
            return NguiUtils.LocalizeFormat(this.Format);
        }
    }

    /// <summary>
    /// With ExecuteInEditMode this also runs in the editor, so the label reference gets filled
    /// while editing.
    /// </summary>
    private void Awake()
    {
        if (this.label == null)
        {
            this.label = GetComponent<UILabel>();
        }
    }

    private void Start()
    {
        // The text is only set in play mode; in the editor the label keeps its authored text.
        if (this.label != null && Application.isPlaying)
        { 
            // A Format of "Score: {0}" gives "Score: " after localization; a localized format that
            // uses {1} would make string.Format throw.
            this.label.text = NguiUtils.GetTextWithCase(string.Format(this.LocalizedFormat, string.Empty), this.textCase);
        }
    }
}
