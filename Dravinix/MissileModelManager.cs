using UnityEngine;

/// <summary>
/// Shows the model of the fired missile: of the children named by weapon ids, only the one of
/// this weapon stays on.
/// </summary>
public class MissileModelManager : MonoBehaviour
{
    public void SetMissileModel(int weaponId)
    {
        foreach (Transform child in transform)
        {
            int id;
            if (int.TryParse(child.name, out id))
                child.gameObject.SetActive(id == weaponId);
        }
    }
}
