/*
 * Rebuilds a copy of a terrain texture every two seconds, starting one second after Start, and
 * shows it on a RawImage. Pixels whose mask red value exceeds alphaThrold are either painted red,
 * when grabArea is set, or colour-graded by PS using brightness, saturation, contrast and
 * exposure.
 */
using UnityEngine;
using UnityEngine.UI;

public class TerrainTexturePS : MonoBehaviour {

    public Texture2D terrainTex;

    public Texture2D alphaTex;

    [Range(0,1)]
    public float alphaThrold=0.8f;

    public Texture2D newterrainTex;

    
    public float _Exposure;
    public float _Contrast = 1;
    public float _Brightness=1;
    public float _Saturation = 1;
    public bool grabArea = true;

    public RawImage rawImage;
    [ContextMenu("PS")]
    public void MakeNewTex()
    {
        Color[] terrainColors = terrainTex.GetPixels();
        Color[] alphaColors = alphaTex.GetPixels();

        // The output texture is reused unless it is missing or a different size; RGB24 drops
        // alpha. Both inputs must be readable, and alphaTex must have at least as many pixels as
        // terrainTex, since the two are indexed in step.
        if (newterrainTex == null || newterrainTex.width != terrainTex.width || newterrainTex.height != terrainTex.height)
            newterrainTex = new Texture2D(terrainTex.width, terrainTex.height, TextureFormat.RGB24, false);

        for (int i = 0; i < terrainColors.Length; i++)
        {
            if (alphaColors[i].r> alphaThrold)
            {
                if (grabArea)
                {
                    terrainColors[i] = Color.red;
                }
                else
                    terrainColors[i] = PS(terrainColors[i]);
            }
        }
        newterrainTex.SetPixels(terrainColors);
        newterrainTex.Apply();

        rawImage.texture = newterrainTex;
    }
    void Start()
    {
        InvokeRepeating("MakeNewTex", 1, 2);
    }

    /// <summary>
    /// Applies brightness first, then saturation toward a luminance-weighted grey (0 gives grey, 1
    /// leaves the colour unchanged), then contrast around 0.5, then exposure as a power of two, so
    /// exposure 1 doubles every channel. Output alpha is always 1.
    /// </summary>
    Color PS(Color color)
    {
     
        Vector4 s_color = new Vector4(color.r, color.g, color.b, color.a);
        Vector4 LuminanceConv = new Vector4(0.2125f, 0.7154f, 0.0721f, 0.0f);
        Vector4 AvgLumin = new Vector4(0.5f, 0.5f, 0.5f, 1.0f);

        Vector4 brtColor = s_color * _Brightness;
        float intensityf = Vector4.Dot(brtColor, LuminanceConv);
        Vector4 intensity = new Vector4(intensityf, intensityf, intensityf, 1);
        Vector4 satColor = Vector4.LerpUnclamped(intensity, brtColor, _Saturation);
        Vector4 conColor = Vector4.LerpUnclamped(AvgLumin, satColor, _Contrast);

        

        s_color = conColor ;

        s_color = s_color* Mathf.Pow(2, _Exposure);
        
        return new Color(s_color.x, s_color.y, s_color.z, 1);
    }
	// Update is called once per frame
	void Update () {

        
	}

}
