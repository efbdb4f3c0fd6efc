/*
 * Static helpers for picking a value by magnitude and for finding a component up the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shorthand class for commonly used methods (All Public, All Static)
/// </summary>
public static class F
{
    /// <summary>
    /// Keeps the sign. For (2, -5, 3) it returns -5. Ties keep the earlier value, and no arguments
    /// gives 0.
    /// </summary>
    public static float MaxAbs(params float[] nums)
    {
        float res = 0;
        for (int i = 0; i < nums.Length; i++)
            if (Mathf.Abs(nums[i]) > Mathf.Abs(res))
                res = nums[i];

        return res;
    }
    
    /// <summary>
    /// Each match replaces the last one, so the one nearest the root wins. tr itself is never
    /// checked, and null means no ancestor has T.
    /// </summary>
    public static Component GetTopmostParentComponent<T>(Transform tr) where T : Component
    {
        Component parent = null;
        while (tr.parent != null)
        {
            if (tr.parent.GetComponent<T>() != null)
                parent = tr.parent.GetComponent<T>();
            tr = tr.parent;
        }
        return parent;
    }
}
