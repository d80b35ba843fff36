/*
 * Runs a normal mission stage. On entry it spawns every unit listed by its UnitPosCreator, records
 * each spawned object with its spawn entry, hands up to five movie shots to MovieAnimationPlayer
 * and subscribes to Messenger events. The stage advances either on a timer of nextWaveTime seconds
 * or three seconds after an AIDestroy or LandingSuccess event shows no mission target left among
 * the enemies. When a movie ends, it resets units to their spawn poses, removes units marked to
 * vanish after the movie and restarts the wave timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionStateNormal : MissionState
{
    public MovieInfo[] movieInfos;

    private bool addedListener;

    private bool addAIDestroyListener;

    private Dictionary<GameObject, UnitPos> unitPosDic = new Dictionary<GameObject, UnitPos>();

    private List<GameObject> destroyAfterMovieObjs = new List<GameObject>();

    /// <summary>
    /// Unsubscribes when the component is destroyed, which StateExit triggers, so Messenger no
    /// longer calls into it.
    /// </summary>
    private void OnDestroy()
    {
        if (addedListener)
        {
            RemoveListener();
        }
    }

    public override void StateEnter(MissionStateMachine machine)
    {
        base.StateEnter(machine);
        CreateAI();
        AddListener();
        // With a positive wave time and ignoreNextWaveTime false, kill events stop driving
        // progress and only the timer advances; with ignoreNextWaveTime true, both paths stay
        // active.
        if (unitPosCreator.nextWaveTime > 0f)
        {
            if (!unitPosCreator.ignoreNextWaveTime)
            {
                RemoveAIDestroyListener();
            }
            Invoke("GotoNextState", unitPosCreator.nextWaveTime);
        }
        Messenger<bool>.Broadcast("SetCanLanding", unitPosCreator.landing);
        Messenger<bool>.Broadcast("ShowWheel", unitPosCreator.landing);
        if (unitPosCreator.Wound)
        {
            Messenger<bool>.Broadcast("SetWounded", unitPosCreator.Wound);
        }
    }

    public override bool StateExecute()
    {
        return true;
    }

    public override void StateExit()
    {
        base.StateExit();
    }

    public override void NextStateJudge()
    {
        if (!machine.IsMissionTargetExist(MonoSingleton<GameInfo>.inst.enemyUnitMangerList))
        {
            // CancelInvoke with no name drops every pending invoke, including the wave timer, so
            // only the 3-second transition remains.
            CancelInvoke();
            Invoke("GotoNextState", 3f);
        }
    }

    protected override void GotoNextState()
    {
        base.GotoNextState();
    }

    private void CreateAI()
    {
        List<UnitPos> list = unitPosCreator.unitList;
        // Five movie slots are indexed by movieOrders. An order of 5 or more throws, and later
        // units overwrite earlier ones in the same slot.
        MovieInfo[] array = new MovieInfo[5];
        foreach (UnitPos item in list)
        {
            // Only the first Player entry is used: it moves the existing player plane if there is
            // one, or creates one otherwise.
            if (item.specificType == SpecificType.Player)
            {
                if (MonoSingleton<GameInfo>.inst.Player == null)
                {
                    PlayerInfo playerInfo = new PlayerInfo(UserProfile.inst.CurrentPlane, item.position, item.rotation);
                    GameObjectCreator.CreatePlayerPlane(ref playerInfo, true);
                }
                else
                {
                    MonoSingleton<GameInfo>.inst.Player.transform.position = item.position;
                    MonoSingleton<GameInfo>.inst.Player.transform.rotation = item.rotation;
                }
                unitPosDic.Add(MonoSingleton<GameInfo>.inst.Player, item);
                for (int i = 0; i < item.movieOrders.Length; i++)
                {
                    if (item.movieOrders[i] >= 0)
                    {
                        // movieTypes is read in parallel with movieOrders; for example, orders {2,
                        // -1} put this unit in slot 2 with movieTypes[0] and skip index 1.
                        array[item.movieOrders[i]] = new MovieInfo(MonoSingleton<GameInfo>.inst.Player.transform, item.movieTypes[i]);
                    }
                }
                break;
            }
        }
        int j = 0;
        while (j < list.Count)
        {
            UnitPos unitPos = list[j];
            GameObject gameObject = CreateUnitByUnitPos(unitPos);
            if (gameObject != null)
            {
                unitPosDic.Add(gameObject, unitPos);
                if (unitPos.isDestroyAfterMovie)
                {
                    destroyAfterMovieObjs.Add(gameObject);
                }
                for (int k = 0; k < unitPos.movieOrders.Length; k++)
                {
                    if (unitPos.movieOrders[k] >= 0)
                    {
                        array[unitPos.movieOrders[k]] = new MovieInfo(gameObject.transform, unitPos.movieTypes[k]);
                    }
                }
            }
            int num = j + 1;
            j = num;
        }
        MonoSingleton<MovieAnimationPlayer>.inst.EnableMovieCamera(true, array);
        movieInfos = array;
    }

    private void AddAIDestroyListener()
    {
        // The flag keeps the subscription idempotent, so NextStateJudge is never registered twice
        // for AIDestroy.
        if (!addAIDestroyListener)
        {
            Messenger.AddListener("AIDestroy", NextStateJudge);
            addAIDestroyListener = true;
        }
    }

    private void RemoveAIDestroyListener()
    {
        if (addAIDestroyListener)
        {
            Messenger.RemoveListener("AIDestroy", NextStateJudge);
            addAIDestroyListener = false;
        }
    }

    private void AddListener()
    {
        AddAIDestroyListener();
        Messenger.AddListener("LandingSuccess", NextStateJudge);
        Messenger.AddListener("MovieEnd", MovieEnd);
        addedListener = true;
    }

    private void RemoveListener()
    {
        Messenger.RemoveListener("LandingSuccess", NextStateJudge);
        Messenger.RemoveListener("MovieEnd", MovieEnd);
        RemoveAIDestroyListener();
        addedListener = false;
    }

    private void MovieEnd()
    {
        foreach (KeyValuePair<GameObject, UnitPos> item in unitPosDic)
        {
            // Every tracked unit, the player included, is put back at its spawn position, and its
            // default animation plays if it has one.
            item.Key.transform.position = item.Value.position;
            if (item.Key.animation != null)
            {
                item.Key.animation.Play();
            }
        }
        DestroyAfterMovieObjs();
        if (unitPosCreator.nextWaveTime > 0f)
        {
            if (!unitPosCreator.ignoreNextWaveTime)
            {
                RemoveAIDestroyListener();
            }
            // The wave timer restarts from the end of the movie; with nextWaveTime 20, for
            // example, the stage advances 20 s after the movie rather than 20 s after entry.
            CancelInvoke("GotoNextState");
            Invoke("GotoNextState", unitPosCreator.nextWaveTime);
        }
    }

    private void DestroyAfterMovieObjs()
    {
        // Walks the list backwards and calls DestroyByMission on every UnitManager under each
        // marked object; the list itself is kept.
        for (int num = destroyAfterMovieObjs.Count - 1; num >= 0; num--)
        {
            if (destroyAfterMovieObjs != null)
            {
                UnitManager[] componentsInChildren =
                        destroyAfterMovieObjs[num].GetComponentsInChildren<UnitManager>();
                for (int num2 = componentsInChildren.Length - 1; num2 >= 0; num2--)
                {
                    componentsInChildren[num2].DestroyByMission();
                }
            }
        }
    }
}
