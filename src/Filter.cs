using UnityEngine;

public abstract class Filter<T>
{
    public T holder;

    /// <summary>
    /// When derived with different kind of T typed derivates for usage
    /// use the assigned value to change the holder and make the filter work
    /// </summary>
    /// <param name="input"></param>
    public abstract void UpdateFunc(T input);


    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="hardness">Defines the time to reach the assigned value.</param>
    public Filter(float hardness)
    {
        // Holder starts at default(T), so the first updates move from zero toward the input
        // instead of starting at it.
        holder = default(T);
        this.hardness = hardness;
    }

    public float hardness { get; set; }

    /// <summary>
    /// Updates the holder with the UpdateFunc.
    /// </summary>
    /// <param name="input">Target input for the holder</param>
    /// <returns>Holder variable</returns>
    public T Update(T input)
    {
        UpdateFunc(input);
        return holder;
    }


    /// <summary>
    /// Value holder.
    /// </summary>
    public T Value
    {
        get { return holder; }
    }
}

public class FloatFilter : Filter<float>
{
    public FloatFilter(float hardness)
        : base(hardness)
    {
    }

    /// <summary>
    /// For float type values update the holder.
    /// </summary>
    /// <param name="input">float value</param>
    public override void UpdateFunc(float input)
    {
        // Moves deltaTime * hardness of the remaining gap per call; Lerp clamps this to 1, so a
        // large hardness snaps. Example: hardness 5 at 0.02 s per frame closes 10% per call.
        holder = Mathf.Lerp(holder, input, Time.deltaTime * hardness);
    }
}


public class AngleFilter : FloatFilter
{
    public AngleFilter(float hardness)
        : base(hardness)
    {
    }

    /// <summary>
    /// For float type values update the holder.
    /// </summary>
    /// <param name="input">float value</param>
    public override void UpdateFunc(float input)
    {
        // LerpAngle takes the short way around 360 degrees, so 350 toward 10 passes through 0.
        holder = Mathf.LerpAngle(holder, input, Time.deltaTime * hardness);
    }
}

public class Vector3Filter : Filter<Vector3>
{
    public Vector3Filter(float hardness)
        : base(hardness)
    {
    }


    /// <summary>
    /// For Vector3 type values update the holder.
    /// </summary>
    /// <param name="input">Vector3 value</param>
    public override void UpdateFunc(Vector3 input)
    {
        holder = Vector3.Lerp(holder, input, Time.deltaTime * hardness);
    }
}

public class QuaternionFilter : Filter<Quaternion>
{
    public QuaternionFilter(float hardness)
        : base(hardness)
    {
    }

    public override void UpdateFunc(Quaternion input)
    {
        holder = Quaternion.Lerp(holder, input, Time.deltaTime * hardness);
    }
}
