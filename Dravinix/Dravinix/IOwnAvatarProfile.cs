/*
 * An IJsonProfile for avatars and avatar boxes the player owns: purchase, ownership checks, the
 * active choice of each, and a current id getter for each.
 */
namespace Dravinix
{
    public interface IOwnAvatarProfile : IJsonProfile
    {
        void PurchaseAvatar(string id);
        // 读取服务器上存储的 avatar
        void LoadAvatar(string avatar);
        string UserAvatar { get; }
        bool IsOwn(string id);
        //头像框
        void PurchaseAvatarBox(string id);
        void SetActiveAvatar(string id); // 激活某个avatar
        void SetActiveAvatarBox(string id);// 激活某个avatarBox
        bool IsBoxOwn(string id);
        string GetCurrentAvatarBoxId();
        string GetCurrentAvatar();
    }
}
