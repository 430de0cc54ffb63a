/*
 * Builds a UI mesh shaped as a frame: the part of outer that lies outside this object's own
 * RectTransform rect. OnEnable derives inner and the four band rects. rectToArrays turns those
 * rects into vertices and indices in the shared lists. ModifyMesh runs both on every mesh rebuild
 * and pushes the result into the vertex helper.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HoledSprite : BaseMeshEffect
{
    public Rect outer;

    /// <summary>
    /// Rebuilt from the RectTransform's local corners each time OnEnable runs, while outer is taken
    /// as set in the Inspector.
    /// </summary>
    public Rect inner;
    public int[] trianglesArr;
    public Rect[] r = new Rect[4];

    public Color col;
    public Vector3[] verts;
    public Vector2[] uv;
    public bool stopProcesing;
    List<int> triangles = new List<int>();
    List<UIVertex> uiVert = new List<UIVertex>();
    protected HoledSprite()
    {
    }

    public void OnEnable()
    {
        Image thisRect = GetComponent<Image>();
        RectTransform iBox = GetComponent<RectTransform>();
        Vector3[] corners = new Vector3[4];
        iBox.GetLocalCorners(corners);
        inner = Rect.MinMaxRect(
            corners[0].x, corners[0].y, corners[2].x, corners[2].y);


        // Bands above, below, left and right of inner. Top and bottom span outer's full width, and
        // the sides only inner's height, so no area is covered twice. With outer (0,0,100,100) and
        // inner (20,30)-(60,70): r[0]=(0,70,100,30), r[1]=(0,0,100,30), r[2]=(0,30,20,40),
        // r[3]=(60,30,40,40).
        r[0] = new Rect(outer.x, inner.yMax, outer.width, outer.yMax - inner.yMax);
        r[1] = new Rect(outer.x, outer.y, outer.width, inner.y - outer.y);
        r[2] = new Rect(outer.x, inner.y, inner.x - outer.x, inner.height);
        r[3] = new Rect(inner.xMax, inner.y, outer.xMax - inner.xMax, inner.height);

    }

    public void rectToArrays(Rect[] r)
    {
        triangles.Clear();
        uiVert.Clear();

        int pointNum = 0;

        // Each rect gives four vertices in the order bottom-left, top-left, top-right,
        // bottom-right, plus two triangles (0,1,2) and (2,3,0) offset by 4 per rect, so four rects
        // yield 16 vertices and 24 indices; UVs span 0..1 on every quad.
        for (int i = 0; i < r.Length; i++)
        {
            triangles.Add(pointNum);
            triangles.Add(1 + pointNum);
            triangles.Add(2 + pointNum);
            triangles.Add(2 + pointNum);
            triangles.Add(3 + pointNum);
            triangles.Add(pointNum);
            pointNum += 4;

            UIVertex a, b, c, d;
            a = new UIVertex();
            b = new UIVertex();
            c = new UIVertex();
            d = new UIVertex();

            a.position = r[i].position;
            b.position = new Vector2(r[i].x, r[i].yMax);
            c.position = r[i].max;
            d.position = new Vector2(r[i].xMax, r[i].y);


            a.color = col;
            b.color = col;
            c.color = col;
            d.color = col;

            a.uv0 = Vector2.zero;
            b.uv0 = Vector2.up;
            c.uv0 = new Vector2(1, 1);
            d.uv0 = Vector2.right;

            uiVert.Add(a);
            uiVert.Add(b);
            uiVert.Add(c);
            uiVert.Add(d);
        }
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!stopProcesing)
        {
            // Called here so inner follows the current rect size on every rebuild, not only when
            // the component is enabled.
            OnEnable();

            rectToArrays(r);
            // Setting the first six indices to 0 collapses the first quad, the band above inner,
            // into degenerate triangles, so that band draws nothing.
            triangles[0] = 0;
            triangles[1] = 0;
            triangles[2] = 0;
            triangles[3] = 0;
            triangles[4] = 0;
            triangles[5] = 0;
            // vh is not cleared before this, so these quads are added to what the helper already
            // holds.
            vh.AddUIVertexStream(uiVert, triangles);

        }
    }

}
