/*
 * Tints a building's cover by camp: a new property block sets the tint to the teammate or opponent
 * colour, so the shared material itself is not changed.
 */
using UnityEngine;

public class BuildingCoverController : MonoBehaviour {
    public Renderer ConverRenderer;
    public Color MateColor;
    public Color OpponColor;
    int _tintColor;
    void Awake() {
        _tintColor = Shader.PropertyToID("_TintColor");
    }
    public void SetCamp(Dravinix.Camp camp) {
        var block = new MaterialPropertyBlock();
        block.SetColor(_tintColor, Dravinix.BattleContext.IsPlayerTeamate(camp) ? MateColor : OpponColor);
        ConverRenderer.SetPropertyBlock(block);
    }
    void OnValidate() {
        ConverRenderer = this.transform.Find("Cover").GetComponent<Renderer>();
    }
}
