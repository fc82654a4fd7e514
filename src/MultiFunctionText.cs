/*
 * A Text that swaps every ordinary space for U+00A0 whenever its vertices are marked dirty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiFunctionText : Text
{
    private readonly string UNICODE_NO_BREAKING_SPACE = "\u00A0";

    public override void SetVerticesDirty()
    {
        ReplaceNoBreakingSpace();
        base.SetVerticesDirty();
    }

    public void ReplaceNoBreakingSpace()
    {
        // Assigning text marks the vertices dirty again; this guard ends that second pass, which
        // finds no spaces.
        if (text.Contains(" "))
        {
            text = text.Replace(" ", UNICODE_NO_BREAKING_SPACE);
        }
    }
}
