/*
 * Shortens text until it fits a given width, ending it with "...", and sizes a box to fit wrapped
 * text. Init attaches the component to a scene object. Construct gathers that object's child Text
 * labels into parallel arrays of labels and RectTransforms. Each public method picks a label by
 * index and writes the font size and width into it. The chosen index is stored in a field that
 * DoInterception and the width helpers read, so it must be set before they run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Dravinix
{
    public class TextInterceptionMgr : MonoSingleton<TextInterceptionMgr>
    {
        /// <summary>
        /// Child labels in hierarchy order; the font argument of the public methods indexes this
        /// array and rectTf, which holds the matching RectTransform at each index.
        /// </summary>
        private Text[] Label;
        private const string ELLIPSIS = "...";
        private int font;
        private RectTransform[] rectTf;

        public static void Init()
        {
            // Renaming the found object to this name makes any later Init call find it here and
            // skip adding a second component.
            GameObject dontDestroy = GameObject.Find("TextInterceptionMgr");
            GameObject go = GameObject.Find("TextInterception");
            if (dontDestroy == null && go != null)
            {
                go.name = "TextInterceptionMgr";
                go.AddComponent<TextInterceptionMgr>();
                GameObject.DontDestroyOnLoad(go);
            }
        }
        protected override void Construct()
        {
            Label = transform.GetComponentsInChildren<Text>();
            rectTf = System.Array.ConvertAll(Label, l => l.rectTransform);
        }

        public override void Release()
        {
        }

        /// <summary>
        /// 截取文本---自动获取宽度
        /// </summary>
        public string InterceptionText(string str, int fontSize = 24, int chineseCharNum = 9,int font=0)
        {
            this.font = font;
            Label[font].fontSize = fontSize;
            // The width is the character count times the font size, e.g. 9 characters at size 24
            // give a 216-unit box.
            rectTf[font].SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, chineseCharNum * fontSize);
            return DoInterception(str);
        }

        /// <summary>
        /// 截取文本--设置宽度
        /// </summary>
        public string InterceptionText(string str, float rectWidth, int fontSize = 24,int font = 0)
        {
            this.font = font;
            Label[font].fontSize = fontSize;
            rectTf[font].SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectWidth);
            return DoInterception(str);
        }        

        /// <summary>
        ///  RichText截取文本
        /// </summary>
        public string InterceptionRichText(string str, float rectWidth, int fontSize = 24, int font = 0)
        {
            this.font = font;
            Label[font].fontSize = fontSize;
            rectTf[font].SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectWidth);
            return DoInterception(str);
        }

        public void InterceptionText(Text label)
        {
            // Uses the label's own width and size but measures with child label 0, since no index
            // is passed.
            label.text = InterceptionText(label.text, label.rectTransform.rect.width, label.fontSize);
        }

        /// <summary>
        /// 文本大小计算
        /// </summary>
        public Vector2 GetTextPreferredRectSize(string str, float rectWidth, int fontSize = 24, int font = 0,float lineSpace=1)
        {            
            Label[font].lineSpacing = lineSpace;
            Label[font].fontSize = fontSize;
            Label[font].text = str;
            rectTf[font].SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectWidth);
            // The height is set to the preferred height for the new width, so the result is the
            // wrapped text's box plus 2 units of height; the shared font field is left unchanged
            // here.
            rectTf[font].SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Label[font].preferredHeight);
            return rectTf[font].rect.size + new Vector2(0, 2);
        }

        private string DoInterception(string newValue)
        {
            Label[font].text = newValue;

            // Text that already fits its box is returned as given.
            if (!NeedsEllipsis(Label[font]))
            {
                return newValue;
            }
            string value = string.Empty;
            for (int i = 0; i < newValue.Length; ++i)
            {
                string one = newValue.Substring(i, 1);
                var two = string.Empty;

                if (i + 1 < newValue.Length)
                {
                    two = newValue.Substring(i + 1, 1);
                }
                // Each step measures the kept prefix plus the next two characters, so the cut
                // comes one character early; if no prefix overflows, the whole string is returned
                // without an ellipsis.
                float prefWidth = GetPreferredWidth(value + one + two);
                if (IsOverSize(Label[font].rectTransform.rect.size.x, prefWidth))
                {
                    value = DoEllipsis(value);
                    break;
                }
                value += one;
            }
            return value;
        }

        private string DoEllipsis(string newValue)
        {
            // Measures with the ellipsis attached; the loop drops one character per pass and stops
            // at an empty prefix, so the result is at least "..." even when that alone is too
            // wide.
            var prefWidth = GetPreferredWidth(newValue + ELLIPSIS);
            var rectWidth = Label[font].rectTransform.rect.size.x;
            //Let's remove characters until the text fits inside our rect
            while (newValue.Length > 0 && IsOverSize(rectWidth, prefWidth))
            {
                newValue = newValue.Remove(newValue.Length - 1);
                prefWidth = GetPreferredWidth(newValue + ELLIPSIS);
            }
            //Add elipsis after we know it fits
            return newValue + ELLIPSIS;
        }
        private bool NeedsEllipsis(Text text)
        {
            return IsOverSize(text.rectTransform.rect.size.x, text.preferredWidth);
        }
        private bool IsOverSize(float textBoxWidth, float preferredWidth)
        {
            return textBoxWidth < preferredWidth;
        }

        /// <summary>
        /// 获取文本宽度
        /// </summary>
        private float GetPreferredWidth(string str)
        {
            // Zero extents leave the measurement unconstrained, giving a single-line width;
            // dividing by pixelsPerUnit turns generator pixels into rect units so it compares with
            // rect.size.x.
            TextGenerationSettings settings = Label[font].GetGenerationSettings(Vector2.zero);
            return Label[font].cachedTextGeneratorForLayout.GetPreferredWidth(str, settings) / Label[font].pixelsPerUnit;
        }
        /// <summary>
        /// 获取文本预估高度
        /// </summary>
        private float GetPreferredHeight(string str,float width)
        {
            TextGenerationSettings settings = Label[font].GetGenerationSettings(new Vector2(width, 0));
            return Label[font].cachedTextGeneratorForLayout.GetPreferredHeight(str, settings) / Label[font].pixelsPerUnit;
        }
    }

}
