/*
 * Draws a character's shadow in one of two modes: a flat blob object placed near the ground, or a
 * mesh built each frame by projecting pairs of transforms along a light direction onto the plane y
 * = projectAtY. Start picks the mode from the quality preference and registers the component in a
 * static list. enableAllShadowMakers switches every registered instance through that list.
 * enableBlobshadow(false) must run before the mesh branch of LateUpdate, because it allocates the
 * vertex, uv and triangle arrays and the mesh that LateUpdate fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShadowMaker : MonoBehaviour
{
    public static ShadowMaker instance;

    /// <summary>
    /// Height of the plane that shadow points are projected onto.
    /// </summary>
    public float projectAtY;
    float projectAtYTemp;
    public Transform lightDirection;

    public Transform[] transformPairs; // These should be in pairs two transforms make one quad
    public float[] radii; // These are the radii corresponding to each pair

    public Vector3[] projectedTransformPos;// We store the transitions here

    public Vector3[] vertices;
    public Vector2[] uv;
    public int[] triangles;

    public Vector3 position;
    public Quaternion rotation;

    [Header("Blob Shadow settings")]
    public bool enabledBlobShadow;
    public MeshRenderer shadowMesh;

    public Material blobMaterial;
    public Material blobMaterialN;
    public Transform dayTransform;
    public Transform nightTransform;

    public Transform blobShadow;
    /// <summary>
    /// Blob target when followBatsman is false.
    /// </summary>
    public Transform targetTransform;
    MeshFilter myMF;
    private Vector3 tempVector;
    /// <summary>
    /// When true, this component moves the current batsman's blob shadow, not its own.
    /// </summary>
    public bool followBatsman;

    void Start()
    {
        // Low-quality shadows use the blob; high quality builds the projected mesh.
        enableBlobshadow(!Prefences.p.getIsShadowHighQuality());
        addShadowMakerToList(this);
    }

    private void Awake()
    {
        // The last ShadowMaker to wake becomes instance.
        instance = this;
    }

    private void OnDestroy()
    {
        // Keeps the static list, which outlives scenes, free of destroyed components.
        allShadowMakers.Remove(this);
    }

    void LateUpdate()
    {
        {
            // Switches shadowMesh between night and day material and position every frame,
            // whatever the mode.
            if (isNightMode)
            {
                shadowMesh.material = blobMaterialN;
                shadowMesh.transform.position = nightTransform.position;
            }
            else
            {
                shadowMesh.material = blobMaterial;
                shadowMesh.transform.position = dayTransform.position;
            }

            // Blob mode: placed at the target's position with y set to 0.01 and with rotation
            // reset.
            if (enabledBlobShadow && followBatsman == false)
            {
                blobShadow.position = (MyMath.setY(targetTransform.position, 0.01f));
                blobShadow.rotation = Quaternion.identity;
            }
            else if (enabledBlobShadow && followBatsman == true)
            {

                tempVector = Match.mmd.currentInnings.battingTeam.currentBatsman
                    .GetComponentInChildren<ShadowMaker>().blobShadow.position;


                // Places the blob midway between the batsman's two toes, at height 0.01.
                tempVector =
                    MyMath.setY(
                        (Match.mmd.currentInnings.battingTeam.currentBatsman.L_toe.position +
                         Match.mmd.currentInnings.battingTeam.currentBatsman.R_toe.position) * 0.5f, 0.01f);

                Match.mmd.currentInnings.battingTeam.currentBatsman.GetComponentInChildren<ShadowMaker>()
                    .blobShadow.position = tempVector;

                Match.mmd.currentInnings.battingTeam.currentBatsman
                    .GetComponentInChildren<ShadowMaker>().blobShadow.rotation = Quaternion.identity;
            }
            else
            {
                // Mesh mode: the light direction is reread from LightDirectionForShadow each
                // frame.
                lightDirection = LightDirectionForShadow.instance.transform;

                {
                    position = transform.position;
                    rotation = transform.rotation;
                    projectAtYTemp = projectAtY;

                    // Where a point t3 is cast along this direction, the ray reaches y = Y at x =
                    // t3.x + (Y - t3.y) · fx/fy and z = t3.z + (Y - t3.y) · fz/fy. For example,
                    // with forward (0, -1, 1), t3 = (0, 2, 0) and Y = 0, z = 2.
                    fowardDirection = lightDirection.forward;
                    slope1 = fowardDirection.z / fowardDirection.y;
                    slope2 = fowardDirection.x / fowardDirection.y;

                    point.y = projectAtYTemp - position.y; // this is same for each point

                    // The offset grows cumulatively, 0.0001 · (0 + 1 + … + i). By i = 3 the plane
                    // has risen by 0.0006.
                    for (int i = 0; i < transformPairs.Length; i++)
                    {
                        projectAtYTemp += i * 0.0001f; // This makes sure than different points don't overlap
                        t3 = transformPairs[i].position;
                        point.y = projectAtYTemp - position.y; // this is same for each point
                        // x and z are in world space; y is stored relative to this object's
                        // height.
                        point.z = t3.z + (projectAtYTemp - t3.y) * slope1;
                        point.x = t3.x + (projectAtYTemp - t3.y) * slope2;
                        projectedTransformPos[i] = point;
                    }

                    // Each pair (i, i+1) becomes one quad in local space. A trailing odd transform
                    // is skipped.
                    for (int i = 0, maxPairsCount = projectedTransformPos.Length - 1; i < maxPairsCount; i += 2)
                    {
                        projectedTransformPos[i] = transform.InverseTransformPoint(projectedTransformPos[i]);
                        projectedTransformPos[i + 1] = transform.InverseTransformPoint(projectedTransformPos[i + 1]);

                        t3 = projectedTransformPos[i];
                        fowardDirection = projectedTransformPos[i + 1];

                        // Unit vector from the second point of the pair toward the first.
                        direction = (t3 - fowardDirection).normalized;

                        // Two copies of the direction rotated about the up axis give two corner
                        // directions for the quad's ends.
                        vDir = rotateBy135Clockwise * direction;
                        lDir = rotateBy225Clockwise * direction;
                        vIndex = i * 2;
                        // The second point's two corners use its own radius. Pair i fills vertices
                        // 2i to 2i+3, so radii needs an entry per transform.
                        vertices[vIndex] = (vDir * radii[i + 1]) + fowardDirection;
                        vertices[vIndex + 1] = (lDir * radii[i + 1]) + fowardDirection;
                        // The negated corner directions place the first point's corners on its far
                        // side, using its radius.
                        vertices[vIndex + 2] = (-vDir * radii[i]) + t3;
                        vertices[vIndex + 3] = (-lDir * radii[i]) + t3;
                    }



                    // computing the terms of the triangles which join all the subtriangles formed for creating the good shades

                    for (int i = 0, max = triangles.Length / 6; i < max; i++)
                    {
                        // Six indices per quad: triangles (0,1,2) and (0,2,3) over its four
                        // vertices.
                        vIndex = i * 6;
                        vIndex2 = i * 4;
                        triangles[vIndex] = vIndex2;
                        triangles[vIndex + 1] = vIndex2 + 1;
                        triangles[vIndex + 2] = vIndex2 + 2;
                        triangles[vIndex + 3] = vIndex2;
                        triangles[vIndex + 4] = vIndex2 + 2;
                        triangles[vIndex + 5] = vIndex2 + 3;
                    }


                    // Vertices and indices are reassigned every frame; the uvs were set once in
                    // enableBlobshadow.
                    myMF.mesh.vertices = vertices;
                    myMF.mesh.SetIndices(triangles, MeshTopology.Triangles, 0);
                }


            }
        }
    }











    public void enableBlobshadow(bool enable)
    {

        // LateUpdate reads this to pick the mode.
        enabledBlobShadow = enable;

        if (enable)
        {
            blobShadow.gameObject.SetActive(true);
            blobShadow.rotation = Quaternion.Euler(0, 0, 0);
            GetComponent<MeshRenderer>().enabled = false;
        }
        else
        {
            GetComponent<MeshRenderer>().enabled = true;
            // Allocation sizes come from transformPairs: two vertices per transform, four per
            // pair, and six triangle indices per four vertices.
            lightDirection = LightDirectionForShadow.instance.transform;
            projectedTransformPos = new Vector3[transformPairs.Length];
            vertices = new Vector3[transformPairs.Length * 2];
            uv = new Vector2[transformPairs.Length * 2];
            triangles = new int[vertices.Length * 3 / 2];


            for (int count = 0; count < projectedTransformPos.Length; count++)
            {
                projectedTransformPos[count] = Vector3.zero;
            }
            for (int count = 0; count < vertices.Length; count++)
            {
                vertices[count] = Vector3.zero;
            }



            // Each quad gets the same four uv corners, in vertex order.
            for (int i = 0; i < projectedTransformPos.Length - 1; i += 2)
            {
                vIndex = i * 2;
                uv[vIndex] = new Vector2(1, 0);
                uv[vIndex + 1] = new Vector2(1, 1);

                uv[vIndex + 2] = new Vector2(0, 1);
                uv[vIndex + 3] = new Vector2(0, 0);
            }

            myMF = GetComponent<MeshFilter>();
            myMF.mesh = new Mesh();
            myMF.mesh.MarkDynamic();
            // Fills the vertices before the uvs are assigned, so the uv array matches the vertex
            // count. This works because enabledBlobShadow is already false.
            LateUpdate();
            myMF.mesh.uv = uv;
            myMF.mesh.RecalculateBounds();
            myMF.mesh.MarkDynamic();
            // In mesh mode the blob object is hidden and the MeshRenderer above draws the shadow.
            blobShadow.gameObject.SetActive(false);
            blobShadow.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    /// <summary>
    /// Registry shared by all instances; being static, it persists across scene loads.
    /// </summary>
    public static List<ShadowMaker> allShadowMakers = new List<ShadowMaker>();

    public static void addShadowMakerToList(ShadowMaker sm)
    {
        // Repeat registrations are logged and ignored, so each instance appears once.
        if (allShadowMakers.Contains(sm) == true)
        {
            Debug.Log("ShadowMaker.addShadowMakerToList() already contains the shadowmaker which you are trying to add");
            return;
        }

        allShadowMakers.Add(sm);
    }

    public static void enableAllShadowMakers(bool enable)
    {

        // Passes enable straight to each instance: true selects the blob and false rebuilds the
        // mesh.
        foreach (ShadowMaker shadowMaker in allShadowMakers)
        {
            shadowMaker.enableBlobshadow(enable);
        }
    }

    // Various fields are created for not initialising them
    // again and again for performance gain reasons

    Vector3 point = Vector3.zero;
    Vector3 t3 = Vector3.zero;
    Vector3 fowardDirection = Vector3.zero;
    float slope1, slope2;
    Vector3 direction = Vector3.zero;
    Vector3 lDir, vDir;
    int vIndex, vIndex2;


    Vector3 p1 = Vector3.zero;
    Vector3 p2 = Vector3.zero;
    Vector3 p3 = Vector3.zero;
    Vector3 p4 = Vector3.zero;

    /// <summary>
    /// Rotations about the up axis, applied to a pair's direction to get its corner directions.
    /// </summary>
    Quaternion rotateBy135Clockwise = Quaternion.AngleAxis(135, Vector3.up);
    Quaternion rotateBy225Clockwise = Quaternion.AngleAxis(225, Vector3.up);

    /// <summary>
    /// Starts in night mode until changed.
    /// </summary>
    public bool isNightMode = true;
    Vector3 nightModePos = new Vector3(0, 0, 0);
    Vector3 dayModePos = new Vector3(0.061019f, 0f, 0.809997f);
}
