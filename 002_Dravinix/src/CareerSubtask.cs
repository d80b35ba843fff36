public class CareerSubtask
{
}
