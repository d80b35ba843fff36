/*
 * Exponential low-pass filter over samples taken h seconds apart, with time constant tau.
 */
using UnityEngine;

public class LowPassFilter
{
    public float filteredValue;
    private float tau;
    private int iteration;

    public LowPassFilter(float tau)
    {
        this.tau = tau;
    }

    /// <summary>
    /// The first sample after construction or Reset becomes the output as is. Later samples keep
    /// weight exp(-h/tau) on the old value, about 0.37 when h equals tau.
    /// </summary>
    public float NextStep(float h, float raw)
    {
        if (iteration == 0)
            filteredValue = raw;
        else
        {
            float alpha = Mathf.Exp(-h / tau);
            filteredValue = alpha * filteredValue + (1 - alpha) * raw;
        }
        iteration++;

        return filteredValue;
    }

    public void Reset()
    {
        iteration = 0;
    }
}
