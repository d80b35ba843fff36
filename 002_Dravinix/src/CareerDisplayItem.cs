public class CareerDisplayItem
{
}
