/*
 * Builds the career tables from three separately read JSON files: the tasks, their display
 * settings, and the stars each stage needs to unlock. Tasks are sorted by stage, then difficulty,
 * and numbered. The lookup methods only scan or index these in-memory lists and never read files,
 * so LoadConfig must run before they return anything useful. Lookups by mode and mission id return
 * the first match or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravinix
{
    public class CareerCfgData : ICareerCfgData
    {
        /// <summary>
        /// Sorted by StageID, then Difficulty, once LoadCareerTask finishes; other methods rely on
        /// that order.
        /// </summary>
        private List<CareerTask> taskList = new List<CareerTask>();
        /// <summary>
        /// Maps stage id to the stars needed to unlock that stage.
        /// </summary>
        private Dictionary<int, int> stageNeedStarDic = new Dictionary<int, int>();
        private List<CareerDisplayItem> displayItemList = new List<CareerDisplayItem>();

        public List<CareerDisplayItem> DisplayItemList
        {
            get { return displayItemList; }
        }

        public List<CareerTask> TaskList 
        {
            get { return taskList; }
        }

        #region public method
        /// <summary>
        /// 生涯的任务列表，生涯的任务配置列表
        /// </summary>
        public void LoadConfig()
        {
            LoadCareerTask();
            LoadCareerDisplayData();
            LoadCareerStar();
        }

        private void LoadCareerTask()
        {
            taskList.Clear();

            string content = ConfigDataHelper.ReadFileContent("careerTask");
            Dictionary<string, object> data = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> pair in data)
            {
                Dictionary<string, object> dataItem = pair.Value as Dictionary<string, object>;
                
                // Keys join a GameMode name and a mission id with '@'; a key without '@' throws on
                // modeMissionID[1].
                string[] modeMissionID = pair.Key.Split('@');
                int missionID = int.Parse(modeMissionID[1]);

                int stage = DataUtil.TryGetInt(dataItem, "stage", 0);
                GameMode gameMode = (GameMode)Enum.Parse(typeof(GameMode), modeMissionID[0]);
                int needStar = DataUtil.TryGetInt(dataItem, "needStar", 0);
                int difficulty = DataUtil.TryGetInt(dataItem, "difficulty", 0);

                List<CareerSubtask> subTaskList = new List<CareerSubtask>();
                List<object> subTaskArrayString = DataUtil.TryGetList(dataItem, "subtask");
                foreach (object subtaskString in subTaskArrayString)
                {
                    // Subtasks are written as a type name, ':' and a target number; the type must
                    // name a CareerSubtaskType member or Enum.Parse throws.
                    string[] secondSplits = subtaskString.ToString().Split(':');
                    CareerSubtaskType taskType = (CareerSubtaskType)Enum.Parse(typeof(CareerSubtaskType), secondSplits[0]);
                    int compareNumber = int.Parse(secondSplits[1]);
                    CareerSubtask subTask = new CareerSubtask(taskType, compareNumber);
                    subTaskList.Add(subTask);
                }

                CareerTask task = new CareerTask(stage, gameMode, missionID, needStar, difficulty, subTaskList);
                taskList.Add(task);
            }

            // 给所有任务按照关卡难度顺序排序
            taskList.Sort((CareerTask x, CareerTask y) =>
            {
                if (x.StageID != y.StageID)
                {
                    // Subtraction gives the sign: stage 2 against stage 5 yields -3, so stage 2
                    // sorts first. Equal stages fall through to the difficulty comparison.
                    return x.StageID - y.StageID;
                }

                return x.Difficulty - y.Difficulty;
            });

            // 给每个任务设定一个序号
            for (int i = 0; i < taskList.Count; i++)
            {
                // Numbers start at 1 and follow the sorted order. List.Sort is not stable, so
                // tasks with equal stage and difficulty may get their numbers in either order.
                taskList[i].TaskIdx = i + 1;
            }
        }

        private void LoadCareerDisplayData()
        {
            displayItemList.Clear();

            string content = ConfigDataHelper.ReadFileContent("careerDisplay");
            Dictionary<string, object> data = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> pair in data)
            {
                Dictionary<string, object> dataItem = pair.Value as Dictionary<string, object>;

                string[] modeMissionID = pair.Key.Split('@');
                int missionID = int.Parse(modeMissionID[1]);
                GameMode gameMode = (GameMode)Enum.Parse(typeof(GameMode), modeMissionID[0]);

                CareerDisplayType showType = DataUtil.TryGetEnum<CareerDisplayType>(dataItem, "dType");
                int showTypePara = DataUtil.TryGetInt(dataItem, "para", 0);
                string terrain = DataUtil.TryGetString(dataItem, "terrain", string.Empty);
                string missionIcon = DataUtil.TryGetString(dataItem, "missionIcon", string.Empty);

                CareerDisplayItem displayItem = new CareerDisplayItem(gameMode, missionID, showType, showTypePara, terrain, missionIcon);
                displayItemList.Add(displayItem);
            }
        }

        private void LoadCareerStar()
        {
            stageNeedStarDic.Clear();

            string content = ConfigDataHelper.ReadFileContent("careerStar");
            Dictionary<string, object> data = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> pair in data)
            {
                int stageID = int.Parse(pair.Key);
                // Convert.ToInt32 accepts whichever numeric type the parser produced for the
                // value.
                int starNum = Convert.ToInt32(pair.Value);
                stageNeedStarDic[stageID] = starNum;
            }
        }

        /// <summary>
        /// 获取展示配置
        /// </summary>
        public CareerDisplayItem GetDisplayItem(GameMode mode, int missionID)
        {
            // Returns the first entry matching both mode and mission id, or null.
            return displayItemList.FirstOrDefault(item => item.MType == mode && item.MissionID == missionID);
        }

        /// <summary>
        /// 获取关卡任务配置
        /// </summary>
        public CareerTask GetCareerTask(GameMode mode, int missionID)
        {
            return taskList.FirstOrDefault(item => item.MissionMode == mode && item.MissionID == missionID);
        }

        /// <summary>
        /// 获取该关卡解锁需要的星星数
        /// 如果为空，则返回int最大值，此时解锁按钮应该不可见
        /// </summary>
        public int GetStageNeedStar(int stageID)
        {
            int need = int.MaxValue;
            // On a miss TryGetValue sets need to 0, so it is reset to int.MaxValue; without the
            // reset, an unconfigured stage would look free to unlock.
            if (!stageNeedStarDic.TryGetValue(stageID, out need))
            {
                need = int.MaxValue;
            }
            return need;
        }

        /// <summary>
        /// 获取指定关卡的任务列表，按照任务难度排序
        /// </summary>
        public List<CareerTask> GetTaskListInStage(int stageID)
        {
            // Filtering taskList keeps its sort, so within a stage the tasks come back ordered by
            // difficulty.
            List<CareerTask> tasks = new List<CareerTask>();
            foreach (CareerTask item in taskList)
            {
                if (item.StageID == stageID)
                {
                    tasks.Add(item);
                }
            }
            return tasks;
        }

        /// <summary>
        /// 得到关卡所属大关
        /// </summary>
        public int GetStage(int missionId)
        {
            // Matches on mission id alone, ignoring game mode, and returns the stage of the first
            // match in sorted order; returns 0 when nothing matches.
            foreach (CareerTask item in taskList)
            {
                if (item.MissionID == missionId)
                {
                    return item.StageID;
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取生涯中总的星星数量
        /// </summary>
        public int GetMaxStarWholeCareer()
        {
            int count = 0;
            foreach (CareerTask mission in taskList)
            {
                // Each entry in a task's TaskList counts as one star, so three tasks with three
                // entries each give 9.
                count += mission.TaskList.Count;
            }
            return count;
        }

        public CareerSubtaskType GetMajorSubtaskType(GameMode mode, int missionID)
        {
            CareerTask task = GetCareerTask(mode, missionID);
            // Returns the type of the second entry, at index 1. Tasks with zero or one entries, or
            // an unknown mode and mission, give None.
            if (task != null && task.TaskList.Count > 1)
            {
                return task.TaskList[1].TaskType;
            }
            return CareerSubtaskType.None;
        }

        #endregion
    }
}
