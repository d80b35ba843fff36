/*
 * Deterministic pseudo-random sequence: the same seed always replays the same values.
 */
namespace Dravinix
{
    public class RandomGen
    {
        private int curValue;
        private int flag;
        public RandomGen(int randomSeed)
        {
            this.curValue = randomSeed % 1000000;
            this.flag = 0;
        }
        public int GetNext()
        {
            this.flag++;
            // Each step multiplies by 9 and adds 7 plus a step counter, mod 1,000,000. For
            // example, seed 5 gives 5*9+7+1 = 53, so GetNext0_100 returns 53 and GetNext0_1
            // returns 0.53.
            this.curValue=(this.curValue*9+7+this.flag)%1000000;
            return this.curValue;
        }

        public float GetNext0_1()
        {
            return this.GetNext() % 100 * 0.01f;
        }

        public int GetNext0_100()
        {
            return this.GetNext() % 100;
        }
    }

}
