/*
 * Keeps the same validation as its plane-prefab base class. It then finds the first LODGroup in
 * its children and sets the screen-height threshold of LOD 0 to 0.2. Reset runs the same step.
 */
using UnityEngine;

public class AIPlanePrefabHierarchyKeeper : PlanePrefabHierarchyKeeper
{
    public LODGroup LodGroup;

    protected override void OnValidate()
    {
        base.OnValidate();

        LodGroup = GetComponentInChildren<LODGroup>();
        if (LodGroup != null)
        {
            LOD[] lods = LodGroup.GetLODs();
            lods[0].screenRelativeTransitionHeight = 0.2f;
            LodGroup.SetLODs(lods);
        }
    }
    void Reset()
    {
        OnValidate();
    }
}
