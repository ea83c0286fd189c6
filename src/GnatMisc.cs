using System.Linq;

public static class GnatMisc
{
    public static System.Random random = new System.Random();

    /// <summary>
    /// Returns a random integer between 0 and max - 1, excluding 'excluding'. Note: this will be slower than Next.
    /// </summary>
    public static int NextExcluding(this System.Random rand, int maxValue, int excluding)
    {
        int next = rand.Next(maxValue - 1);
        if (next >= excluding)
            next++;
        return next;
    }

    /// <summary>
    /// Returns a random integer between 0 and max - 1, excluding 'excluding'. Note: this will be slower than Next.
    /// </summary>
    public static int NextExcluding(this System.Random rand, int maxValue, System.Collections.Generic.IEnumerable<int> excluding)
    {
        int next = rand.Next(maxValue - excluding.Count());
        foreach (int excluded in excluding.OrderBy(e => e))
            if (next >= excluded)
                next++;
        return next;
    }

    /// <summary>Fisher–Yates shuffle.</summary>
    public static System.Collections.Generic.IEnumerable<T> RandomPermutation<T>(System.Collections.Generic.IEnumerable<T> sequence)
    {
        T[] retArray = sequence.ToArray();

        for (int i = 0; i < retArray.Length - 1; i += 1)
        {
            int swapIndex = random.Next(i, retArray.Length);
            T tmp = retArray[i];
            retArray[i] = retArray[swapIndex];
            retArray[swapIndex] = tmp;
        }

        return retArray;
    }

    /// <summary>
    /// Returns a random value of the enum type T.
    /// </summary>
    public static T RandomEnumValue<T>()
    {
        var v = System.Enum.GetValues(typeof(T));
        return (T)v.GetValue(random.Next(v.Length));
    }

    /// <summary>Works like modulo operator, except that the result has the sign of the divisor instead of the sign of the
    /// dividend.</summary>
    public static int mod(int x, int m)
    {
        int r = x % m;
        return r < 0 ? r + m : r;
    }

    public static UnityEngine.Vector3 ProjectOntoPlane(this UnityEngine.Vector3 vec, UnityEngine.Vector3 planeNormal)
    {
        return vec - UnityEngine.Vector3.Dot(vec, planeNormal) * planeNormal;
    }

    /// <summary>Projects a vector onto another vector.</summary>
    public static UnityEngine.Vector3 Project(this UnityEngine.Vector3 vec, UnityEngine.Vector3 targetVec)
    {
        return UnityEngine.Vector3.Project(vec, targetVec);
    }
}
