/*
 * Draws an eight-direction outline around a UI graphic by adding tinted, offset copies of its mesh
 * at 45-degree steps, with the original mesh drawn on top. Diagonal offsets are scaled by 0.707,
 * about 1/√2, so when the x and y distances are equal all eight copies sit on one circle instead
 * of a square's corners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CircleOutline : Outline
{
    //斜角系数
    private readonly float diagonalRotia = 0.707f;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!this.IsActive())
        {
            return;
        }
        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        int start = 0;
        int end = verts.Count;
        // Each ApplyShadow pass copies vertices [start, end) to the tail and turns that range into
        // the offset copy, so the next pass starts at the old end; a 6-vertex quad ends as 54
        // vertices, with the original last.
        ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * diagonalRotia, effectDistance.y * diagonalRotia);
        
        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x, 0);

        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * diagonalRotia, -effectDistance.y * diagonalRotia);

        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, 0, -effectDistance.y);

        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * diagonalRotia, -effectDistance.y * diagonalRotia);

        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x, 0);

        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * diagonalRotia, effectDistance.y * diagonalRotia);

        start = end;
        end = verts.Count;
        ApplyShadow(verts, effectColor, start, verts.Count, 0, effectDistance.y);

        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);

        verts.Clear();
        verts = null;
    }
}
