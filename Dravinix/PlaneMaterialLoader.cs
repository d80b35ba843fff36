using UnityEngine;

/// <summary>
/// Dresses a plane model: the body renderers get the coat's material, the canopy the glass
/// material, and the pilot is shown or hidden.
/// </summary>
public class PlaneMaterialLoader : MonoBehaviour
{
    public Renderer[] BodyRenderers;
    public Renderer[] GlassRenderers;
    public GameObject Pilot;
    /// <summary>
    /// Renderers shown only while the plane shows its engine flames in battle.
    /// </summary>
    public Renderer[] AIRenderers;

    /// <summary>
    /// combineMesh asks for the body meshes as one; they are kept as they are.
    /// </summary>
    public void Load(string materialName, bool highQualityTexture, bool showPolit, bool combineMesh = false)
    {
        var material = Loader.PlaneMaterialLoader(materialName, highQualityTexture);
        if (material != null)
        {
            foreach (var body in BodyRenderers)
                body.sharedMaterial = material;
        }
        if (Pilot != null)
            Pilot.SetActive(showPolit);
    }

    public void LoadGlass(string glassName, bool inHangar)
    {
        var material = Loader.GlassMaterialLoader(glassName, inHangar);
        if (material != null)
        {
            foreach (var glass in GlassRenderers)
                glass.sharedMaterial = material;
        }
    }

    public void SetAIRenderer(bool display)
    {
        foreach (var aiRenderer in AIRenderers)
            aiRenderer.enabled = display;
    }
}
