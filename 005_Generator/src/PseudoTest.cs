/*
 * Times 100,000 calls of the PseudoAtan rational formula when the component starts and logs the
 * elapsed Stopwatch ticks to the Unity console.
 */
using System.Diagnostics;
using UnityEngine;

public class PseudoTest : MonoBehaviour
{
    private float absx;

    private void Start()
    {
        this.Test1();
    }

    private float PseudoAtan(float x)
    {
        absx = x > 0 ? x : -x;
        // absx keeps the formula odd, so PseudoAtan(-x) equals -PseudoAtan(x), and x = 0 gives 0.
        return (x * (1 + 1.1f * absx)) / (1 + 2 * (1.6f * absx + 1.1f * x * x) * 0.318f);
    }

    private void Test1()
    {
        Stopwatch s = new Stopwatch();
        s.Start();
        for (int i = 0; i < 100000; i++)
        {
            PseudoAtan(i);
        }
        s.Stop();
        UnityEngine.Debug.Log(s.ElapsedTicks);
    }

    private void Test2()
    {
    }
}
