using Photon.LoadBalancing.MasterServer.Group;

namespace Photon
{
    /// <summary>
    /// How a group request ended; a code of GroupResultCode or another server code.
    /// </summary>
    public class GroupResult
    {
        public GroupResult(int code)
        {
            Code = code;
        }

        public int Code { get; private set; }

        public bool Success
        {
            get { return Code == GroupResultCode.Ok; }
        }
    }
}
