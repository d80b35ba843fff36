using System.Collections.Generic;

/// <summary>
/// The equipment (by code) that the player owns. Each kind is bought in order of its ids; of the
/// owned ones of a kind the highest is the one in use.
/// </summary>
public class EquipmentRecordMgr
{
    private static EquipmentRecordMgr _inst;

    public static EquipmentRecordMgr Inst
    {
        get { return _inst ?? (_inst = new EquipmentRecordMgr()); }
    }

    private readonly List<string> ownedList = new List<string>();

    public bool IsOwnedEquipment(string code)
    {
        return ownedList.Contains(code);
    }

    /// <summary>
    /// Owned, and no owned equipment of its kind has a higher id.
    /// </summary>
    public bool IsActive(string code)
    {
        EquipmentAttr attr = DataMgrSingleton<EquipmentAttrMgr>.Inst.GetEquipmentAttrByCode(code);
        if (attr == null || !IsOwnedEquipment(code))
        {
            return false;
        }
        foreach (EquipmentAttr other in DataMgrSingleton<EquipmentAttrMgr>.Inst.GetEquipmentList(attr.EType))
        {
            if (other.Id > attr.Id && IsOwnedEquipment(other.Code))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Not owned yet, and the one before it (id - 1) of its kind owned, or it has none.
    /// </summary>
    public bool IsCanPurchase(string code)
    {
        EquipmentAttr attr = DataMgrSingleton<EquipmentAttrMgr>.Inst.GetEquipmentAttrByCode(code);
        if (attr == null || IsOwnedEquipment(code))
        {
            return false;
        }
        EquipmentAttr previous = DataMgrSingleton<EquipmentAttrMgr>.Inst.GetEquipmentAttr(attr.EType, attr.Id - 1);
        return previous == null || IsOwnedEquipment(previous.Code);
    }

    /// <summary>
    /// The cost is already paid by the caller; the server is told and the pages refresh.
    /// </summary>
    public void PurchaseEquipment(string code)
    {
        if (IsOwnedEquipment(code))
        {
            return;
        }
        ownedList.Add(code);
        Messenger.Broadcast("EquipmentUpdate");
        MonoSingleton<Client>.inst.Request("PurchaseEquipment", code);
    }

    public List<string> GetOwnedEquipmentList()
    {
        return new List<string>(ownedList);
    }

    public List<string> GetFullEquipmentList()
    {
        return DataMgrSingleton<EquipmentAttrMgr>.Inst.GetAllEquipment();
    }

    public string ExportEquipmentToJson()
    {
        return MiniJSON.Json.Serialize(ownedList);
    }
}
