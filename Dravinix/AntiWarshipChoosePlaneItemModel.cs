/// <summary>
/// One selectable plane row in the anti-warship plane picker. Tapping it writes the row's plane
/// into the slot that the parent page model has highlighted, then asks the parent to refresh. Every
/// read and write goes through NavalBattlePlaneRecordMgr, keyed by the mission ID and plane
/// category fixed at construction. If the plane already sits in another slot, it swaps places with
/// whatever plane is in the highlighted slot. The basic plane is instead written straight into the
/// highlighted slot. After each refresh the row shows whether it is chosen and which slot marker it
/// carries.
/// </summary>
public class AntiWarshipChoosePlaneItemModel : BasicChoosePlaneItemModel
{
	
	public AntiWarshipChoosePlaneItemModel(AntiWarshipChoosePlaneModel choosePlaneModel, int missionID, PlaneCategory planeCategory)
	{
		this.ChoosePlaneModel = choosePlaneModel;
		this.missionID = missionID;
		this.planeCategory = planeCategory;
	}
	
	public AntiWarshipChoosePlaneModel ChoosePlaneModel { get; set; }
	
	public void OnTapChoose()
	{
		if (string.IsNullOrEmpty(this.planeCode))
		{
			return;
		}
		if (this.IsChoosedPlane(this.planeCode))
		{
			if (planeCode == DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetBasicPlane())
			{
				this.ChoosePlane(this.planeCode, this.ChoosePlaneModel.CurrentChoosePlaneIndex);
			}
			else
			{
				string choosePlane = this.GetChoosePlane(this.ChoosePlaneModel.CurrentChoosePlaneIndex);
				if (!string.IsNullOrEmpty(choosePlane))
				{
					int choosePlaneSlotIdx = this.GetChoosePlaneSlotIdx(this.planeCode);
					if (choosePlaneSlotIdx != this.ChoosePlaneModel.CurrentChoosePlaneIndex)
					{
						this.ChoosePlane(choosePlane, choosePlaneSlotIdx);
						this.ChoosePlane(this.planeCode, this.ChoosePlaneModel.CurrentChoosePlaneIndex);
					}
				}
			}
		}
		else
		{
			this.ChoosePlane(this.planeCode, this.ChoosePlaneModel.CurrentChoosePlaneIndex);
		}
		this.ChoosePlaneModel.Refresh(this.missionID, this.planeCategory);
	}
	
	public void RefreshSelected()
	{
		base.IsSelected = NavalBattlePlaneRecordMgr.Inst.IsChoosedPlane(this.planeCode, this.missionID, this.planeCategory);
		base.SelectIdxSprite = this.GetSelectIdxSprite(this.GetChoosePlaneSlotIdx(this.planeCode));
	}
	
	private string GetChoosePlane(int slot)
	{
		return NavalBattlePlaneRecordMgr.Inst.GetChoosePlane(slot, this.missionID, this.planeCategory);
	}
	
	private bool IsChoosedPlane(string planeCode)
	{
		return NavalBattlePlaneRecordMgr.Inst.IsChoosedPlane(planeCode, this.missionID, this.planeCategory);
	}
	
	private void ChoosePlane(string planeCode, int slot)
	{
		NavalBattlePlaneRecordMgr.Inst.ChoosePlane(planeCode, slot, this.missionID, this.planeCategory);
	}
	
	private int GetChoosePlaneSlotIdx(string planeCode)
	{
		return NavalBattlePlaneRecordMgr.Inst.GetChoosePlaneSlotIdx(planeCode, this.missionID, this.planeCategory);
	}
	
	private int missionID;
	private PlaneCategory planeCategory;
}
