/*
 * Crops a texture to the smallest rectangle that holds every pixel with nonzero alpha. It returns
 * the input itself when nothing needs cropping and null when every pixel is fully transparent.
 */
using UnityEngine;

public static class TextureTools
{
    public static Texture2D TrimAlpha(Texture2D oldTex)
    {
        Color32[] oldColors = oldTex.GetPixels32();
        int minX = oldTex.width;
        int maxX = 0;
        int minY = oldTex.height;
        int maxY = 0;
        int width = oldTex.width;
        int height = oldTex.height;
        for (int y = 0, maxheight = height; y < maxheight; ++y)
        {
            for (int x = 0, maxwidth = width; x < maxwidth; ++x)
            {
                Color32 alpha = oldColors[y * maxwidth + x];
                if (alpha.a != 0)
                {
                    if (y < minY)
                        minY = y;
                    if (y > maxY)
                        maxY = y;
                    if (x < minX)
                        minX = x;
                    if (x > maxX)
                        maxX = x;
                }
            }
        }
        int newWidth = maxX - minX + 1;
        int newHeight = maxY - minY + 1;
        // With no opaque pixel the bounds stay inverted; for example, width 64 gives newWidth 0 -
        // 64 + 1 = -63, so null is returned.
        if (newWidth > 0 && newHeight > 0)
        {
            if (newWidth == width && newHeight == height)
            {
                return oldTex;
            }
            Color32[] newColors = new Color32[newWidth * newHeight];
            for (int y = 0; y < newHeight; ++y)
            {
                for (int x = 0; x < newWidth; ++x)
                {
                    int newPos = y * newWidth + x;
                    // For example, opaque pixels in x 2..5 and y 1..3 of a width-8 texture give a
                    // 4x3 result, and new row 0 starts at old index 1*8+2 = 10.
                    int oldPos = (minY + y) * width + (minX + x);
                    newColors[newPos] = oldColors[oldPos];
                }
            }
            Texture2D tex = new Texture2D(newWidth, newHeight);
            tex.SetPixels32(newColors);
            tex.Apply();
            return tex;
        }
        return null;
    }
}
