/*
 * Config row for one avatar frame, with its ordering, price, a yyyyMMdd start date and a particle
 * string.
 */
namespace Dravinix
{
    //存储单个头像框显示信息
    //头像框配置表
    public class AvatarBoxInfo
    {
        //表述应该显示哪个头像框
        public string id;

        public int type;
        public int ord;
        public string priceType;
        public int priceVal;

        //应该显示的从几号开始，格式为yyyyMMdd
        public int startAt;
        public string particle;
    }
}
