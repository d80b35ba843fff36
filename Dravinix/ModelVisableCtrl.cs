/*
 * Shows or hides its GameObject once in Awake, depending on whether BeforeGameInfo's current game
 * mode is in the list. invert flips the result, and an empty or missing list counts as no match.
 */
using UnityEngine;

public class ModelVisableCtrl : MonoBehaviour
{
    [SerializeField] private GameModes[] displayInGameModes;
    [SerializeField] private bool invert;

    private void Awake()
    {
        bool _active = false;
        if (displayInGameModes != null)
        {
            foreach (var _gMode in displayInGameModes)
            {
                if (_gMode == BeforeGameInfo.inst.GameMode)
                {
                    _active = true;
                    break;
                }
            }
        }

        if (invert)
        {
            _active = !_active;
        }
        gameObject.SetActive(_active);
    }
}
