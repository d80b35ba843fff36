/*
 * Holds one camera state and runs its Execute in LateUpdate, unless BattleManager reports a movie
 * playing. ChangeCamState exits the old state, then sets the back-reference before entering the
 * new one. ToNormalState drops the state without calling Exit and hides the temporary camera if it
 * is current.
 */
using UnityEngine;

namespace Dravinix
{
    public class CamStateMachine : MonoSingleton<CamStateMachine>
    {
        private CamState currentState;

        void Start()
        {
        }

        void LateUpdate()
        {
            if (MonoSingleton<BattleManager>.Exist() && MonoSingleton<BattleManager>.Inst.IsInMovie)
                return;
            if (currentState != null)  {

                currentState.Execute();

            }

        }

        public void ChangeCamState(CamState state)
        {

            if (currentState != null)  {

                currentState.Exit();

            }



            currentState = state;


            if (currentState != null)  {

                // This has to be set before Enter, because an Enter such as CamToNormalState's may
                // call machine.ToNormalState straight away.
                currentState.machine = this;

                currentState.Enter();

            }


        }

        public override void Release() { }

        protected override void Construct() { }

        public void ToNormalState()
        {
            // Exit is not called on this path.
            currentState = null;

            if (MonoSingleton<CameraManager>.Inst.IsCurCam(CameraType.TempCam))
            {
                MonoSingleton<CameraManager>.Inst.UnShowTempCamera();
            }


        }
    }

}
