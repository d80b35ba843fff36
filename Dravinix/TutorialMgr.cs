/*
 * Keeps the player's completed tutorial stages and drives the tutorial flow across scene loads.
 * Completed stages are rebuilt from a JSON record, and newly completed ones can be reported to the
 * server. On entering the hangar it picks the first unfinished stage in a fixed order and starts
 * the matching hangar guide state. It also sets up a tutorial battle in which the player flies a
 * fixed plane, and keeps the player's own selection so it can be restored afterwards. A working
 * flag marks when a tutorial is in progress; StopWork clears it and broadcasts that it stopped.
 */
using UnityEngine;
using Dravinix;
using System;
using System.Collections.Generic;
using MiniJSON;

public class TutorialMgr : MonoBehaviour
{
    private const string TUTORIAL_PLANE = "RAFALE";
    private const TerrainNames TUTORIAL_TERRAIN = TerrainNames.HD;
    
    private static TutorialMgr _inst = null;
    public static TutorialMgr Inst
    {
        // Uses an instance already in the scene if one exists, otherwise creates a new GameObject.
        // Awake runs inside AddComponent while _inst is still null, so the new object registers
        // itself and is kept across loads.
        get
        {
            if(_inst == null)
            {
                _inst = FindObjectOfType(typeof(TutorialMgr)) as TutorialMgr;
                if(_inst == null)
                {
                    GameObject go = new GameObject("TutorialMgr");
                    _inst = go.AddComponent<TutorialMgr>();
                }
            }
            return _inst;
        }
    }
    
    public bool IsWork
    {
        get
        {
            // Reads the flag of the shared instance rather than this object's own flag.
            return _inst.isWork;
        }
    }
    private bool isWork = false;
    
    private List<TutorialStage> completeStage = new List<TutorialStage>();
    
    private string selectPlaneBefore = string.Empty;
    
    void Awake()
    {
        // A second copy, for example one placed in a scene that is loaded again, destroys itself
        // so only the first survives.
        if (_inst != null && _inst != this)
        {
            Destroy( gameObject );
            return;
        }

        _inst = this;
        DontDestroyOnLoad( gameObject );
    }
    
    public void LoadRecordData( string _jsonData )
    {
        // The list is cleared first, so a null or empty record leaves no stage completed.
        completeStage.Clear();
        if( !string.IsNullOrEmpty( _jsonData ) )
        {
            Dictionary<string, object> dataDic = Json.Deserialize( _jsonData ) as Dictionary<string, object>;

            Type enumType = typeof( TutorialStage );
            foreach( KeyValuePair<string, object> kvPair in dataDic )
            {
				var key = kvPair.Key;
				int val = 0;
                // An entry counts only when its value's text parses to 1 and its key exactly
                // matches a TutorialStage name: {"BuyPlane":1,"Rename":0} marks only BuyPlane.
                // Unknown keys are skipped.
                if( int.TryParse( kvPair.Value.ToString(), out val ) && val == 1 && System.Enum.IsDefined( enumType, key ) )
                {
                    TutorialStage stage = (TutorialStage)System.Enum.Parse( enumType, key );
                    if( !completeStage.Contains( stage ) )
                    {
                        completeStage.Add( stage );
                    }
                }
            }
        }
    }
    
    public bool IsComplete( TutorialStage stage )
    {
        return completeStage.Contains( stage );
    }
    
    public void CompleteStage( TutorialStage stage, bool syn = true )
    {
        // A duplicate call does nothing, so the server request goes out at most once per stage in
        // each session, and only when syn is true.
        if( !completeStage.Contains( stage ) )
        {
            completeStage.Add( stage );
            if( syn )
            {
                MonoSingleton<Client>.inst.Request( "CompleteTutorialStage", new object[]{ stage.ToString() } );
            }
        }
    }
    
    public void StartWork( TutorialStage _stage )
    {
        // Every stage sets the flag, but only the three buy stages enter a hangar guide state;
        // LearnFight, for example, only sets the flag.
        isWork = true;
        if( _stage == TutorialStage.BuyPlane )
        {
            HangarGuider.Inst.EnterState( Dravinix.HangarGuideState.Sa00_InitGuideStage1 );
        }
        else if( _stage == TutorialStage.BuyMissile )
        {
            HangarGuider.Inst.EnterState( Dravinix.HangarGuideState.Sb01_InitGuideStage2 );
        }
        else if( _stage == TutorialStage.BuyEngine )
        {
            HangarGuider.Inst.EnterState( Dravinix.HangarGuideState.Sc01_InitGuideStage3 );
        }
    }
    
    public void StopWork()
    {
        isWork = false;
        Messenger.Broadcast( "TutorialMgrStopWork" );
    }
    
    public void EnterHangar()
    {
        // If havenot complete buy-plane tutorial, start it.
        if( !IsComplete( TutorialStage.BuyPlane ) )
        {
            StartWork( TutorialStage.BuyPlane );
        }
        // If havenot have any plane, restart buy plane tutorial.
        else if( !PlaneRecordMgr.inst.HasPlane() )
        {
            StartWork( TutorialStage.BuyPlane );
        }
        // If havenot complete buy-missile tutorial, start it.
        else if( !IsComplete( TutorialStage.BuyMissile ) )
        {
            StartWork( TutorialStage.BuyMissile );
        }
        // If havenot complete buy-engine tutorial and reach the level of making engine
        else if( !IsComplete( TutorialStage.BuyEngine ) && UserProfile.inst.CanCreateEquipment() )
        {
            StartWork( TutorialStage.BuyEngine );
        }
    }
    
    public void RestoreSelectPlaneAfterTutorial()
    {
        // Before LearnHowToFight has run, the stored selection is the empty string.
        PlaneRecordMgr.inst.CurrentPlane = selectPlaneBefore;
    }
    
    public void LearnHowToFight()
    {
        // record
        selectPlaneBefore = PlaneRecordMgr.inst.CurrentPlane;
        
        // take snapshot, restore when back from battle
        PlaneRecordMgr.inst.CurrentPlane = GetTutorialPlane();
        UserProfile.inst.TakeSnapshot();
        MonoSingleton<LocalUserProfileManager>.inst.IsControlPad = false;
        // Load level
        MonoSingleton<BeforeGameInfo>.inst.GameMode = GameModes.TUTORIAL;
        // Same value as the TUTORIAL_TERRAIN constant.
        MonoSingleton<BeforeGameInfo>.inst.TerrainName = TerrainNames.HD;
        StartWork( TutorialStage.LearnFight );
        
        // The scene is loaded last, after the plane, mode, terrain and working flag are all in
        // place.
        Utils.LoadLevel("Level4");
    }
    
    public bool AfterService_Rename()
    {
        // Renaming is offered only while no tutorial is running, once the missile stage is done
        // and before the rename stage is done.
        if( !IsWork && IsComplete( TutorialStage.BuyMissile ) && !IsComplete( TutorialStage.Rename ) )
        {
            return true;
        }
        return false;
    }

    public string GetTutorialPlane()
    {
        return TUTORIAL_PLANE;
    }
    
    public int GetNPCLevel()
    {
        return 1;
    }
    
    public static bool Exist()
    {
        // Unlike Inst, this never finds or creates an instance.
        return _inst != null;
    }
}
