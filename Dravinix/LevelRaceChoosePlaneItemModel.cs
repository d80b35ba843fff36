/*
 * One entry in the level race plane strip. Tapping it writes the plane into the page model's
 * current slot in LevelRaceRecordMgr, swapping slots when the plane is already placed. It then
 * refreshes every entry's selection and rebinds the three slots. SetSelected derives the entry's
 * highlight and slot sprite from the records; in X2 mode only slot 0 counts.
 */
using UnityEngine;
using MyDebug;

public class LevelRaceChoosePlaneItemModel : BasicChoosePlaneItemModel
{
	public LevelRaceChoosePlaneItemModel(LevelRaceChoosePlaneModel choosePlaneModel)
	{
		ChoosePlaneModel = choosePlaneModel;
	}

	/// <summary>
	/// Set through BindRaceType by the page for each entry before use. OnTapChoose and SetSelected
	/// both read it.
	/// </summary>
	private LevelRaceType raceType;
	public LevelRaceChoosePlaneModel ChoosePlaneModel
	{
		get;
		set;
	}

	public void OnTapChoose()
	{
		// Empty padding entries carry no plane code, so tapping them does nothing.
		if (string.IsNullOrEmpty (planeCode)) {
			return;
		}

		if ( LevelRaceRecordMgr.Inst.IsChoosedPlane (raceType, planeCode)) {
			// The basic plane is written into the current slot even when it already sits in a
			// slot.
			if (planeCode == DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetBasicPlane ()) {
				// 换成偷懒机
				LevelRaceRecordMgr.Inst.ChoosePlane (planeCode, raceType, this.ChoosePlaneModel.CurrentChoosePlaneIndex);
			} else {
				/* 
				 * 1、部署的飞机和已配置的飞机相同，替换
				 * 2、部署的飞机和未配置的飞机相同，交换
				 */ 
				string originalPlaneCode = LevelRaceRecordMgr.Inst.GetChoosePlane (raceType, this.ChoosePlaneModel.CurrentChoosePlaneIndex);

				// A non-basic plane already placed elsewhere swaps with the plane in the current
				// slot. If slots are [P, Q, empty] and the current slot is 0, tapping Q gives [Q,
				// P, empty]. If the current slot is empty, nothing changes.
				if (!string.IsNullOrEmpty (originalPlaneCode)) {
					int idx = LevelRaceRecordMgr.Inst.GetChoosePlaneSlotIdx (raceType, planeCode);

					if (idx != this.ChoosePlaneModel.CurrentChoosePlaneIndex) {
						LevelRaceRecordMgr.Inst.ChoosePlane (originalPlaneCode, raceType, idx);
						LevelRaceRecordMgr.Inst.ChoosePlane (planeCode, raceType, this.ChoosePlaneModel.CurrentChoosePlaneIndex);
					}
				}
			}
		} else {
			LevelRaceRecordMgr.Inst.ChoosePlane (planeCode, raceType, this.ChoosePlaneModel.CurrentChoosePlaneIndex);
		}

		// Selection flags are refreshed before the slots are rebound from the updated records.
		this.ChoosePlaneModel.IsSelected ();
		this.ChoosePlaneModel.Refresh ();
	}

	public void SetSelected()
	{
		// In X2 mode only slot 0 is checked, and the sprite is always slot 0's, whatever other
		// slots hold.
		if (this.ChoosePlaneModel.IsLevelRaceX2) {
			// 关卡组合赛二，第一架飞机选中
			string originalPlaneCode = LevelRaceRecordMgr.Inst.GetChoosePlane (raceType, 0);
			if (string.IsNullOrEmpty(originalPlaneCode) == false && planeCode == originalPlaneCode) {
				IsSelected = true;
			} else {
				IsSelected = false;
			}
			SelectIdxSprite = GetSelectIdxSprite (0);
		} else {
			// The highlight shows when the plane is in any slot, and the sprite comes from the
			// index of that slot.
			IsSelected = LevelRaceRecordMgr.Inst.IsChoosedPlane (raceType, planeCode);
			SelectIdxSprite = GetSelectIdxSprite (LevelRaceRecordMgr.Inst.GetChoosePlaneSlotIdx (raceType, planeCode));
		}
	}

	public void BindRaceType(LevelRaceType _raceType)
	{
		raceType = _raceType;
	}
}
