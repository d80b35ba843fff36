/// <summary>
/// Handles one plane entry on the wingman chooser, assigning its plane to the slot at
/// ChoosePlaneModel.CurrentChoosePlaneIndex in NavalBattlePlaneRecordMgr. An empty planeCode
/// returns at once without a refresh. A plane not yet chosen is written into the current slot. A
/// plane chosen in another slot swaps places with the current slot's plane, but only when the
/// current slot holds one. After every other tap, the parent's Refresh redraws all items through
/// RefreshSelected, which reads the selection and slot index back from the record.
/// </summary>
public class WingmanChoosePlaneItemModel : BasicChoosePlaneItemModel
{
	public WingmanChoosePlaneModel ChoosePlaneModel { get; set; }

	public WingmanChoosePlaneItemModel(WingmanChoosePlaneModel choosePlaneModel)
	{
		ChoosePlaneModel = choosePlaneModel;
	}

	public void OnTapChoose()
	{
		if (string.IsNullOrEmpty(planeCode))
		{
			return;
		}
		if (NavalBattlePlaneRecordMgr.Inst.IsWingmanChoosedPlane(planeCode))
		{
			string wingmanChoosedPlane = NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosedPlane(ChoosePlaneModel.CurrentChoosePlaneIndex);
			if (!string.IsNullOrEmpty(wingmanChoosedPlane))
			{
				int wingmanChoosePlaneSlotIdx = NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosePlaneSlotIdx(planeCode);
				if (wingmanChoosePlaneSlotIdx != ChoosePlaneModel.CurrentChoosePlaneIndex)
				{
					NavalBattlePlaneRecordMgr.Inst.WingmanChoosePlane(wingmanChoosedPlane, wingmanChoosePlaneSlotIdx);
					NavalBattlePlaneRecordMgr.Inst.WingmanChoosePlane(planeCode, ChoosePlaneModel.CurrentChoosePlaneIndex);
				}
			}
		}
		else
		{
			NavalBattlePlaneRecordMgr.Inst.WingmanChoosePlane(planeCode, ChoosePlaneModel.CurrentChoosePlaneIndex);
		}
		ChoosePlaneModel.Refresh();
	}

	public void RefreshSelected()
	{
		IsSelected = NavalBattlePlaneRecordMgr.Inst.IsWingmanChoosedPlane(planeCode);
		SelectIdxSprite = GetSelectIdxSprite(NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosePlaneSlotIdx(planeCode));
	}
}
