// Stand-in for NGUI's UILabel: a widget showing text at a font size.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;

    // Size of the printed text, wrapped at the widget's width: a wide (non-ASCII) character takes fontSize, others half of it.
    public Vector2 printedSize
    {
        get
        {
            float line = 0, widest = 0;
            int lines = 1;
            foreach (char ch in NGUIText.StripSymbols(text ?? ""))
            {
                float w = ch < 128 ? fontSize * 0.5f : fontSize;
                if (ch == '\n' || line > 0 && line + w > width)
                {
                    widest = Mathf.Max(widest, line);
                    line = 0;
                    lines++;
                    if (ch == '\n') continue;
                }
                line += w;
            }
            return new Vector2(Mathf.Max(widest, line), lines * fontSize);
        }
    }
}
