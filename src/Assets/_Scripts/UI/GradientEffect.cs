/*
 * Recolors every vertex of a UI graphic by its height, blending from bottomColor at the lowest
 * vertex to topColor at the highest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class GradientEffect : BaseMeshEffect {
    [SerializeField]
    private Color32 topColor = Color.white;
    [SerializeField]
    private Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {

        if (!IsActive())
            return;

        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        int count = vertexList.Count;
        if (count == 0)
            return;
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;

        // Finds the vertical extent of the mesh in one pass, starting both bounds at the first
        // vertex.
        for (int i = 1; i < count; i++)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        float uiElementHeight = topY - bottomY;

        for (int i = 0; i < count; i++)
        {
            var uiVertex = vertexList[i];
            // The blend factor is the fraction of the height above the bottom. With bottom -50 and
            // top 50, a vertex at 0 gets the midpoint color.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            vertexList[i] = uiVertex;
        }

        // Cleared and refilled from the triangle stream, since GetUIVertexStream returns one
        // vertex per triangle corner.
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }
}
