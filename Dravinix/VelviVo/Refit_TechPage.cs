/*
 * Drives a page that lays out a fixed 16-entry tech tree, shows the current plane's upgrade
 * progress as a percentage, and scrolls to the first entry whose IsMax is false. OnCreate builds
 * the tree and its positions once. Each OnBringIn refreshes for the current plane and subscribes
 * to "ChangePlane" and "TechnologyUpdate", and OnDismiss unsubscribes. Every refresh recomputes
 * the progress text, refreshes each tree item, and auto-scrolls only when the plane id differs
 * from the one last shown.
 */
namespace VelviVo
{
    public class Refit_TechPage : AbstractPage
    {
        private readonly UIBinding.Property<string> _privateProgressStrProperty = new UIBinding.Property<string>();

        public string ProgressStr
        {
            get
            {
                return this._privateProgressStrProperty.GetValue();
            }
            set
            {
                this._privateProgressStrProperty.SetValue(value, false);
            }
        }

        private readonly UIBinding.FloatProperty _privateProgressProperty = new UIBinding.FloatProperty();

        public float Progress
        {
            get
            {
                return this._privateProgressProperty.GetValue();
            }
            set
            {
                this._privateProgressProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Holds the 16 tree entries in TechPos order; AutoMove assumes the scroll content's
        /// children are in this same order.
        /// </summary>
        private readonly UIBinding.Collection<TechItemContext> _privateTechTree = new UIBinding.Collection<TechItemContext>();

        /// <summary>
        /// Layout values for the tree: vertical start, horizontal offset for paired entries, and
        /// row spacing.
        /// </summary>
        public float paddingTop = 130f;

        public float offsetX = 110f;

        public float offestY = 200f;

        public UnityEngine.UI.ScrollRect scroll;

        public UIBinding.Collection<TechItemContext> TechTree
        {
            get
            {
                return _privateTechTree;
            }
        }

        public bool allowAutoMove;

        private int currentPlaneId;

        public override void OnCreate()
        {
            InitTechTree();
        }

        public override void OnBringIn()
        {
            Refresh(MonoSingleton<Han>.Inst.CurrentPlaneId);
            Messenger<int>.AddListener("ChangePlane", OnChangePlane);
            Messenger.AddListener("TechnologyUpdate", OnTechnologyUpdate);
        }

        public override void OnDismiss()
        {
            // Resetting to 0 makes the next Refresh treat any non-zero plane id as a change, so
            // reopening the page auto-scrolls again.
            currentPlaneId = 0;
            Messenger<int>.RemoveListener("ChangePlane", OnChangePlane);
            Messenger.RemoveListener("TechnologyUpdate", OnTechnologyUpdate);
            base.OnDismiss();
        }

        void OnChangePlane(int planeId)
        {
            Refresh(planeId);
        }

        void OnTechnologyUpdate()
        {
            MonoSingleton<TipsMar>.Inst.Create("UpgradeSuccessful", TipsType.Common);
            Refresh(MonoSingleton<Han>.Inst.CurrentPlaneId);
        }

        void Refresh(int planeId)
        {
            // Auto-scroll only when the plane changes, so a technology upgrade on the same plane
            // does not move the view.
            allowAutoMove = currentPlaneId != planeId;
            currentPlaneId = planeId;
            Progress = Dravinix.Utils.CaclTechProgress(planeId);
            string title = LanguageManager.GetAddColonValue("UpgradeTech");
            // Progress is a fraction, so 0.456 becomes 45.6 and is formatted with "F0" as "46%".
            float progress = Progress * 100f;
            ProgressStr = title + progress.ToString("F0") + "%";
            for (int i = 0, max = TechTree.Count; i < max; i++)
            {
                TechItemContext item = TechTree.GetItem(i);
                item.Refresh();
            }
            AutoMove();
        }

        /// <summary>
        /// Entries 4, 6, 9, 11 and 15 do not advance the row, so each shares a row with the entry
        /// before it, giving 11 rows. For example, i=3 reaches rowIndex 3 and i=4 keeps it, so both
        /// are placed at row index 2.
        /// </summary>
        void InitTechTree()
        {
            int rowIndex = 0;
            for (int i = 1; i <= 16; i++)
            {
                TechItemContext item = UIBinding.UIBindingHelper.GetItem<TechItemContext>(i - 1, TechTree);
                item.TechPos = i;
                if (i < 10)
                {
                    if (i != 4 && i != 6 && i != 9)
                        rowIndex++;
                }
                else
                {
                    if (i != 11 && i != 15)
                        rowIndex++;
                }
                item.AnchorPos = CalcTreeLeafPos(rowIndex - 1, i);
            }
        }

        /// <summary>
        /// Entries 3, 5, 8, 10 and 14 go right and their partners 4, 6, 9, 11 and 15 go left, while
        /// the rest stay centred. With the defaults, entry 3 at row index 2 gets y = 130 + 200*2 =
        /// 530, so it lands at (110, -530) and entry 4 at (-110, -530). Y is negated so rows run
        /// downward.
        /// </summary>
        UnityEngine.Vector2 CalcTreeLeafPos(int rowIndex, int techPos)
        {
            float y = paddingTop + offestY * rowIndex;
            float x = 0;
            if (techPos == 3 || techPos == 5 || techPos == 8 || techPos == 10 || techPos == 14)
                x = offsetX;
            else if (techPos == 4 || techPos == 6 || techPos == 9 || techPos == 11 || techPos == 15)
                x = -offsetX;
            return new UnityEngine.Vector2(x, -y);
        }

        void AutoMove()
        {
            if (!allowAutoMove)
                return;
            if (scroll != null && scroll.content.childCount > 0)
            {
                int index = -1;
                for (int i = 0, max = TechTree.Count; i < max; i++)
                {
                    TechItemContext item = TechTree.GetItem(i);
                    if (item.IsMax == false)
                    {
                        index = i;
                        break;
                    }
                }
                // If every entry is at max, the view scrolls to the last child instead.
                if (index < 0)
                    index = scroll.content.childCount - 1;
                var rectTarget = scroll.content.GetChild(index).GetComponent<UnityEngine.RectTransform>();
                ScrollRectExtend.Move2TargetPosition(scroll, rectTarget);
                // The flag is cleared only after a scroll actually happens.
                allowAutoMove = false;
            }
        }
    }
}
