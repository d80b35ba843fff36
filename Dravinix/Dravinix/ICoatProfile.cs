/*
 * JSON-backed record of the coats the player owns, the active coat on each plane, and which newly
 * owned coats are still unchecked. SetActiveCoat returns a Boolean, and its noTip flag defaults to
 * false.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface ICoatProfile : IJsonProfile
    {
        bool IsCoatAvailable(int planeId, int coatId);
        int GetActiveCoat(int planeId);
        bool SetActiveCoat(int planeId, int coatId, bool noTip = false);
        void PurchaseCoatCommon(int planeId, int coatId);
        List<int> GetAllOwendCoats();
        bool HasNewOwnCoat(int planeId);
        bool IsNewOwnCoat(int planeId, int coatId);
        void SetNewOwnCoatChecked(int planeId, int coatId);
        bool IsDefaultCoat(int planeId, int coatId);
    }
}
