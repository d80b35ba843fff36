/// <summary>
/// Equipment kinds with implicit values 0 to 2, where engine is the default.
/// </summary>
public enum EquipmentType
{
    engine,
    airfoil,
    armor
}
