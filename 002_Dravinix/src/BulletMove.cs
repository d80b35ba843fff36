using UnityEngine;

public class BulletMove : MonoBehaviour
{
}
