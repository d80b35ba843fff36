using Dravinix;
using UnityEngine;

/// <summary>
/// One flare of a decoy salvo: drifts off at the speed it was thrown with, slowing and sinking,
/// and goes back to its pool when the decoy's sustain time is over. Missiles of other units that
/// touch it burst on it.
/// </summary>
public class DecoyOne : MonoBehaviour
{
    /// <summary>
    /// Share of its speed that the flare loses to the air each second.
    /// </summary>
    private const float Drag = 0.5f;
    private static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);

    public int AttackerHashCode { get; private set; }

    private Vector3 _speed;
    private float _endTime;

    public void StartMove(int attackerHashCode, int decoyId, Vector3 initSpeed)
    {
        AttackerHashCode = attackerHashCode;
        _speed = initSpeed;
        var weaponAttr = CfgDataCollection.GetWeaponAttrCfgData(true).GetWeaponAttr(decoyId);
        _endTime = Time.time + weaponAttr.GetAttrValueOrDefault(Dravinix.ParameterType.decoySustain);
    }

    private void Update()
    {
        if (Time.time > _endTime)
        {
            UnityObjectPool.GenericPoolManager<DecoyOne>.DestroyPooled(this);
            return;
        }
        _speed += (Gravity - _speed * Drag) * Time.deltaTime;
        transform.position += _speed * Time.deltaTime;
    }
}
