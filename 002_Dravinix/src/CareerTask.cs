using System.Collections.Generic;

public class CareerTask
{
}
