/*
 * A transition scene that stops tweens, resumes time and fades the music. It then loads the scene
 * named by the static NextLevel additively behind a loading page and starts that scene's music.
 * Callers set NextLevel before loading this scene; any name other than Level4, Level2 or JCPD
 * loads nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Dravinix;
using DG.Tweening;

public class Level3 : MonoBehaviour {

    public static string NextLevel;

    public GameObject LoadingPagePrefab;

    IEnumerator Start()
    {
        DOTween.Clear();
        TimeEx.ResumeTime();//有可能上一个场景是回放场景，回放场景禁用了时间的流逝，必须在这里放开。
        MonoSingleton<Dravinix.BGMController>.Inst.FadeOut();

        if (NextLevel == "Level4")
        {
            if (AV.LogoutWhenBattle)
                AV.Logout();
            #region 进入战斗前锁定方向
            AppSettings.LockRotateScreen();
            #endregion
            // Online modes that aren't free modes use BattlefieldLoadingPage and load at once;
            // every other battle mode goes through the progress-tracked LoadingPage.
            if (GameModeHelper.IsOnlineMode(MonoSingletonAC<Photon.GameRoomMgr>.Inst.GameMode) && !GameModeHelper.IsFreeMode(MonoSingletonAC<Photon.GameRoomMgr>.Inst.GameMode))
            {
                PageMgr.ShowBasePage("BattlefieldLoadingPage");
                // Gives the page half a second on screen before loading begins.
                yield return Yielders.GetWaitForSeconds(0.5f);
                SceneManager.LoadSceneAsync(NextLevel, LoadSceneMode.Additive);
            }
            else
            {
                // Level4.LevelFullReady reads this flag, so the battle counts as ready only after
                // LoadingProgress reaches 1 below.
                MonoSingletonAC<Photon.GameRoomMgr>.Inst.LoadingScnenDisplyEnd = false;
                var loadingPage = PageMgr.ShowBasePage("LoadingPage", prefab: LoadingPagePrefab) as LoadingPage;
                yield return Yielders.GetWaitForSeconds(0.5f);
                // The bar fills before the battle scene comes up, whose HUD takes the page's place.
                yield return StartCoroutine(loadingPage.WaitForFilled(1f, 0.5f));
                SceneManager.LoadSceneAsync(NextLevel, LoadSceneMode.Additive);

                while (loadingPage.LoadingProgress < 1)
                {
                    yield return null;
                }
                MonoSingletonAC<Photon.GameRoomMgr>.Inst.LoadingScnenDisplyEnd = true;
            }
            MonoSingleton<Dravinix.BGMController>.Inst.PlayInGameMusic();

        }

        else if (NextLevel == "Level2")
        {
            // When leaving battle, damage listeners are cleared, auto-rotation is restored and the
            // Photon connection is closed before the menu loads.
            Messenger.ClearListener("ApplyDamage");
            AppSettings.AutoRotateScreen();
            PhotonNetwork.Disconnect();
            PageMgr.ShowBasePage("LoadingPage", prefab: LoadingPagePrefab);
            yield return Yielders.GetWaitForSeconds(0.5f);
            // Level2's Start unloads this scene once its menu is up.
            SceneManager.LoadSceneAsync(NextLevel, LoadSceneMode.Additive);
            MonoSingleton<Dravinix.BGMController>.Inst.PlayMainMenuMusic();

        }
        else if (NextLevel == "JCPD")
        {
            PageMgr.ShowBasePage("LoadingPage", prefab: LoadingPagePrefab);
            yield return Yielders.GetWaitForSeconds(0.5f);
            SceneManager.LoadSceneAsync(NextLevel, LoadSceneMode.Additive);
            MonoSingleton<Dravinix.BGMController>.Inst.PlayAirportMusic();
        }
    }
}
