/*
 * Holds four integer insets, with equality that compares all four fields and a hash built from
 * their sum.
 */
using UnityEngine;

[System.Serializable]
public class UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }

    public override int GetHashCode()
    {
        // Insets with the same total share a hash, e.g. (1,2,3,4) and (4,3,2,1) both give 10.
        return (top + left + bottom + right).GetHashCode();
    }

	public override bool Equals(object obj)	{
		// The runtime types must match, so a subclass instance never equals a base one.
		if (obj == null || GetType () != obj.GetType ()) {
			return false;
		}
		
        var o = obj as UniWebViewEdgeInsets;

        return top == o.top && left == o.left && bottom == o.bottom && right == o.right;
	}

    public static bool operator ==(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
    {
        // object.Equals gives true for two nulls and false for one null before calling Equals.
        return object.Equals(inset1, inset2);
    }

    public static bool operator !=(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
    {
        return !object.Equals(inset1, inset2);
    }
}
