using UnityEngine;

public class FlyControllerParam : DataMgrSingleton<FlyControllerParam>
{
}
