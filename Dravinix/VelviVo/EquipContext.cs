/*
 * Binds one piece of equipment to the UI: the page sets equipId, then Refresh reads the player's
 * record for that equipment on a given plane and fills the bound name, icon, level text, star row
 * and upgrade flag. Each bound value sits in a private property object that the public getter and
 * setter wrap. Refresh must run after equipId is set, because every lookup is keyed on it.
 */
using UIBinding;
using UnityEngine;
using XLua;

namespace VelviVo
{
    using Dravinix;
    [Hotfix]
    public class EquipContext:ItemContext
    {
        public int equipId;

    	public bool Selected {
            get {
                return _privateSelectedProperty.GetValue();
            }
            set {
                _privateSelectedProperty.SetValue(value, false);
            }
        }

        readonly BoolProperty _privateSelectedProperty = new BoolProperty();
    	public string EquipName {
            get {
                return _privateEquipNameProperty.GetValue();
            }
            set {
                _privateEquipNameProperty.SetValue(value, false);
            }
        }

        readonly Property<string> _privateEquipNameProperty = new Property<string>();
    	public bool Own {
            get {
                return _privateOwnProperty.GetValue();
            }
            set {
                _privateOwnProperty.SetValue(value, false);
            }
        }

        readonly BoolProperty _privateOwnProperty = new BoolProperty();
    	public string EquipIcon {
            get {
                return _privateEquipIconProperty.GetValue();
            }
            set {
                _privateEquipIconProperty.SetValue(value, false);
            }
        }

        readonly Property<string> _privateEquipIconProperty = new Property<string>();
    	public Vector3 IconEuler {
            get {
                return _privateIconEulerProperty.GetValue();
            }
            set {
                _privateIconEulerProperty.SetValue(value, false);
            }
        }
    	public string EquipLevel {
            get {
                return _privateEquipLevelProperty.GetValue();
            }
            set {
                _privateEquipLevelProperty.SetValue(value, false);
            }
        }
    
        readonly Property<string> _privateEquipLevelProperty = new Property<string>();
        readonly Vector3Property _privateIconEulerProperty = new Vector3Property();
    	public bool CanUpgrade {
            get {
                return _privateCanUpgradeProperty.GetValue();
            }
            set {
                _privateCanUpgradeProperty.SetValue(value, false);
            }
        }

        readonly BoolProperty _privateCanUpgradeProperty = new BoolProperty();
    	public Collection<EquipStarContext> StarList {
            get {
                return _privateStarList;
            }
        }

        /// <summary>
        /// Rebuilds every bound field from the stored star and level for this plane and equipment,
        /// then prices the next step to decide whether the upgrade hint shows.
        /// </summary>
        readonly Collection<EquipStarContext> _privateStarList = new Collection<EquipStarContext>();public void Refresh(int planeId){
			Dravinix.EquipmentRecordItem curEquipmentItem = ProfileMgr.EquipmentProfile.GetEquipmentRecordItem (planeId, equipId);
            int equipStar = curEquipmentItem.star;
            // Zero stars counts as not owned, and that drives both the level text and the pricing
            // below.
            Own = equipStar > 0;
            EquipIcon = UIDataUtils.GetEquipmentIcon(equipId, equipStar);
            IconEuler = UIDataUtils.GetEquipmentIconEulers(equipId);
            // An unowned item at level 0 shows no level text; otherwise level 3 shows as "lv3".
            EquipLevel = (equipStar == 0 && curEquipmentItem.level == 0) ? string.Empty : "lv" + curEquipmentItem.level;
            EquipName = LocalizeUtils.GetEquipmentName(equipId, equipStar);
            // The star row always has five slots; slot i is drawn for star number i + 1 against
            // the current star count.
            for (int i = 0; i < 5; i++)
            {
                EquipStarContext starContext = UIBindingHelper.GetItem<EquipStarContext>(i, StarList);
                starContext.StarIcon = UIDataUtils.GetEquipmentStarIcon(equipStar, i + 1);
                starContext.StarIconScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            int maxStar = CfgDataCollection.GetEquipmentCfgData(true).GetMaxStar(equipId);
			int maxLevel = CfgDataCollection.GetEquipmentCfgData (true).GetMaxLevel (equipId, equipStar);
			// The next step is a star promotion when the item is unowned or its level has reached
			// the cap for the current star; otherwise it is one more level.
			bool needUpgrade = !Own || (curEquipmentItem.level >= maxLevel);
			int priceEquipStar = needUpgrade ? (equipStar + 1) : equipStar;
			// Clamping keeps the price lookup inside the configured star range: unowned (star 0)
			// prices star 1, and a max-star item would otherwise ask for maxStar + 1.
			priceEquipStar = Mathf.Clamp (priceEquipStar, 1, maxStar);
			// A promotion is priced at level 0 of the new star, and a level-up at the next level
			// of the current star.
			int priceEquipLevel = needUpgrade ? 0 : (curEquipmentItem.level + 1);
			ResCost cost = CfgDataCollection.GetEquipmentCfgData (true).GetEquipmentPrice (planeId, equipId, priceEquipStar, priceEquipLevel);
			// Only a star promotion can set the flag. For example, star 2, level 10, level cap 10
			// and max star 5 prices star 3 at level 0, and the flag is true if resources cover it.
			// A max-star item never qualifies.
			CanUpgrade = needUpgrade && equipStar<maxStar && ResHelper.IsResEnough(cost,false);
        }
    }
}
