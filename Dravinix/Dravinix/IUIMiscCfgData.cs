/*
 * Icon names from an icon id, a resource id or a weapon id, and a name key from a resource id.
 */
namespace Dravinix
{
    public interface IUIMiscCfgData : ICfgData
    {
        string GetIconNameWithIconId(int iconId);
        string GetIconNameWithResId(string resId);
        string GetIconNameWithWeaponId(int weaponId);
        string GetResNameKeyWithResId(string resId);
    }
}
