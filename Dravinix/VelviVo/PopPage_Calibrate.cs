/*
 * Shows a fixed five-second recalibration countdown measured in real time. Bringing the page in
 * starts the countdown, pauses game time unless IgnorePauseMode is set, subscribes to "GameOver"
 * and turns in-game audio off; dismissing it undoes the subscription and the audio change. Every
 * way out (timeout, Cancel, close tap, game over) goes through Exit, which resets the neutral
 * vector, resumes time, broadcasts "Recalibrate" and hides the page.
 */
using UnityEngine;
using DataDict = System.Collections.Generic.Dictionary<string, object>;

namespace VelviVo
{
     public class PopPage_Calibrate : AbstractPage
     {
          private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
          private readonly UIBinding.IntProperty _privateCalibrateTimeProperty = new UIBinding.IntProperty();
          private readonly UIBinding.BoolProperty _privateCloseVisibleProperty = new UIBinding.BoolProperty();

          /// <summary>
          /// leftTime is recomputed every frame from startTime rather than accumulated, and timing
          /// gates that work in Update.
          /// </summary>
          private float leftTime;
          private float startTime;
          private const float totalTime = 5.0f;

          private bool timing;

          public string Title
          {
               get { return _privateTitleProperty.GetValue(); }
               set { _privateTitleProperty.SetValue(value); }
          }

          public int CalibrateTime
          {
               get { return _privateCalibrateTimeProperty.GetValue(); }
               set { _privateCalibrateTimeProperty.SetValue(value); }
          }

          public bool CloseVisible
          {
               get { return _privateCloseVisibleProperty.GetValue(); }
               set { _privateCloseVisibleProperty.SetValue(value); }
          }

          public bool IsCalibrating
          {
               get { return timing; }
          }

          public override void OnCreate()
          {
          }

          public override void OnBringIn()
          {
               Refresh();

               Messenger.AddListener("GameOver", OnGameOver);

               PopPage_Pause.TurnOffInGameAudio();
          }

          /// <summary>
          /// This pairs with the AddListener in OnBringIn so that showing the page again does not
          /// stack a second handler.
          /// </summary>
          public override void OnDismiss()
          {
               Messenger.RemoveListener("GameOver", OnGameOver);

               base.OnDismiss();

               PopPage_Pause.TurnOnInGameAudio();
          }

          private void Refresh()
          {
               Title = LanguageManager.GetValue("RECALIBRATE");

               CloseVisible = false;

               // In ignore-pause mode, time is explicitly resumed instead of paused, so the game
               // keeps running during calibration.
               if (Dravinix.BattleContext.IgnorePauseMode)
                    Dravinix.TimeEx.ResumeTime();
               else
                    Dravinix.TimeEx.PauseTime();

               // realtimeSinceStartup is not scaled by Time.timeScale, so the countdown runs at
               // wall-clock rate whatever game time is doing.
               this.startTime = Time.realtimeSinceStartup;
               this.leftTime = totalTime;
               this.timing = true;
          }

          private void Update() 
          {
               if (this.timing)
               {
                    // For example, after 2.4 s have passed, leftTime is 2.6 and the page shows 3.
                    var passTime = Time.realtimeSinceStartup - this.startTime;

                    this.leftTime = totalTime - passTime;

                    // Once the remaining time drops below zero, it is clamped to 0 and Exit runs.
                    // Exit clears timing, so later frames skip this block; CalibrateTime is still
                    // set to 0 in this frame.
                    if (this.leftTime < 0.0f)
                    {
                         this.timing = false;

                         this.leftTime = 0.0f;

                         Exit();
                    }

                    // Mathf.RoundToInt rounds halves to even, so 0.5 shows as 0 and 1.5 as 2.
                    CalibrateTime = Mathf.RoundToInt(this.leftTime);
               }
          }

          public void Cancel()
          {
               Exit();
          }

          public void OnTapClose()
          {
               Exit();
          }

          private void OnGameOver()
          {
               Exit();
          }

          private void Exit()
          {
               // The neutral vector is set and time resumed before the "Recalibrate" broadcast, so
               // both are already in place when the message goes out.
               this.timing = false;

               FlightAcceleration.setNeutralVector();

               Dravinix.TimeEx.ResumeTime();

               Messenger.Broadcast("Recalibrate");

               Hide();         
          }
     }
}
