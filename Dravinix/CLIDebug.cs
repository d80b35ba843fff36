using UnityEngine;

namespace CLI
{
    /// <summary>
    /// Base of the in-game debug consoles.
    /// </summary>
    public class CLIDebug : MonoBehaviour
    {
        public virtual void Start()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
