public class Team
{
}
