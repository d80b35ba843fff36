using UnityEngine;

public class MissileModelManager : MonoBehaviour
{
}
