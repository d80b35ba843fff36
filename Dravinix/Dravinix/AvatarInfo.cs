/*
 * Config row for one avatar, with its ordering, price type and value, and a yyyyMMdd start date.
 */
namespace Dravinix
{
    //存储单个头像显示信息
    //头像配置表
    public class AvatarInfo
    {
        //表述应该显示哪个头像
        public string id;

        public int type;
        public int ord;
        public string priceType;
        public int priceVal;

        //应该显示的从几号开始，格式为yyyyMMdd
        public int startAt;
    }
}
