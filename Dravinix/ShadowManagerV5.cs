/*
 * Places the hangar shadow sprite under the current plane, with its sprite, local position and
 * uniform scale taken from plane config. UpdateShadow stores the plane and calls Update at once so
 * the change shows in the same frame. Update reloads only when the plane id differs from the last
 * one applied.
 */
using UnityEngine;
using Dravinix;

public class ShadowManagerV5 : MonoBehaviour
{
    private int _planeId;
    private Transform _currentPlaneTransform;
    public Transform ShadowTrans;
    public SpriteRenderer spriteRenderer;
    private int lastPlaneId;
    
    public void UpdateShadow(int planeId, Transform currentPlaneTransform)
    {
        _planeId = planeId;
        _currentPlaneTransform = currentPlaneTransform;
        
        Update();
    }

    private void Update()
    {
        // lastPlaneId starts at 0, so a plane id of 0 never triggers a load.
        if (_currentPlaneTransform != null && lastPlaneId != _planeId)
        {
            lastPlaneId = _planeId;
            var cfg = CfgDataCollection.GetPlaneMiscCfgData(true);
            var spriteName = cfg.GetPlaneShadowTexture(_planeId);
            spriteRenderer.sprite = Loader.ShadowSpriteLoader(spriteName) ;
            var pos = cfg.GetPlaneShadowPosition_Hangar(_planeId);
            var scale = Vector3.one * cfg.GetPlaneShadowScale_Hangar(_planeId);
            ShadowTrans.localPosition = pos;
            ShadowTrans.localScale = scale;
        }
    }
}
