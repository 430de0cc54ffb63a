/*
 * Sets up one player model's materials, meshes and visible parts for a given look and role, at
 * high or low detail. createLook applies a model definition's materials and meshes.
 * createHighPolyRole, createLowPoly and createLowEndDevicesRole choose which parts are active for
 * a role string. refreshModel is polled to switch between high and low detail by camera distance.
 * In each of these paths, CustomBuildSettings.isForHighEndDevices decides between the detailed
 * part set and the three whole-body LowEndDevices objects. The role and isLowPoly fields carry
 * state between calls, so refreshModel can rebuild the same role at the other detail level.
 */
using UnityEngine;

public class PlayerRenderer : MonoBehaviour
{
    /// <summary>
    /// Camera distance beyond which refreshModel switches to low poly.
    /// PlayerGOholder.setModelLODFromQualitySettings writes the same value into every pooled
    /// player.
    /// </summary>
    public float LODdistance;

    public SkinnedMeshRenderer face;

    public SkinnedMeshRenderer upperBody;

    public SkinnedMeshRenderer lowerBody;

    public SkinnedMeshRenderer rightArm;

    public SkinnedMeshRenderer leftArm;

    public SkinnedMeshRenderer legPads;

    public Renderer shoes;

    public Renderer bat;

    public Renderer helmet;

    public Renderer hair;

    /// <summary>
    /// While isLowPoly is true, refreshModel checks this renderer's visibility instead of face's.
    /// </summary>
    public Renderer faceLowPoly;

    public SkinnedMeshRenderer gloves;

    public GameObject teeth;

    public GameObject demoBallInHand;

    /// <summary>
    /// Merged low-detail meshes. createLowPoly activates either the batsman pair or the bowler
    /// pair, never both.
    /// </summary>
    public SkinnedMeshRenderer allClothingLow_Batsman;

    public SkinnedMeshRenderer allBodyPartsLow_Batsman;

    public SkinnedMeshRenderer allClothingLow_Bowler;

    public SkinnedMeshRenderer allBodyPartsLow_Bowler;

    public ModelDefination currentDefination;

    public TextMesh playerNameTextMesh;

    public TextMesh playerNumberTextMesh;

    /// <summary>
    /// Whole-body objects used when the build is not for high-end devices. For any known role,
    /// createLowEndDevicesRole leaves exactly one of the three active.
    /// </summary>
    public GameObject LowEndDevices_Batsman;

    public GameObject LowEndDevices_Bowler;

    public GameObject LowEndDevices_Keeper;

    /// <summary>
    /// Its main texture is swapped by showDemoBallInHand according to the match mode.
    /// </summary>
    public Material ballMat;

    public Texture testMatchBallTex;

    public Texture oneDayBallTex;

    /// <summary>
    /// Set true by createLowPoly and false by createHighPolyRole on high-end builds. refreshModel
    /// reads it so it only rebuilds when the detail level actually changes.
    /// </summary>
    public bool isLowPoly;

    /// <summary>
    /// Last role passed to a role method. refreshModel reuses it when switching detail level.
    /// </summary>
    public string role;

    /// <summary>
    /// Applies a model definition's materials, meshes and face blend shapes. On high-end builds the
    /// low-poly renderers also get their materials here, so a later switch to low poly needs no
    /// second call. Gloves and both low clothing meshes take LowerBodyMaterial, and both low body
    /// meshes take LeftArmMaterial. Low-end builds only give the three whole-body objects the
    /// definition's LowEndDevices_Material and leave currentDefination unchanged.
    /// </summary>
    public void createLook(ModelDefination playerModelDefination)
    {
        if (CustomBuildSettings.isForHighEndDevices)
        {
            currentDefination = playerModelDefination;
            face.material = playerModelDefination.FaceMaterial;
            upperBody.material = playerModelDefination.UpperBodyMaterial;
            lowerBody.material = playerModelDefination.LowerBodyMaterial;
            rightArm.material = playerModelDefination.RightArmMaterial;
            leftArm.material = playerModelDefination.LeftArmMaterial;
            shoes.material = playerModelDefination.ShoeMaterial;
            legPads.material = playerModelDefination.LegPadMaterial;
            bat.material = playerModelDefination.BatMaterial;
            helmet.material = playerModelDefination.HelmetMaterial;
            hair.material = playerModelDefination.HairMaterial;
            gloves.material = playerModelDefination.LowerBodyMaterial;
            face.sharedMesh = playerModelDefination.FaceMesh;
            upperBody.sharedMesh = playerModelDefination.UpperBodyMesh;
            lowerBody.sharedMesh = playerModelDefination.LowerBodyMesh;
            rightArm.sharedMesh = playerModelDefination.RightArm;
            leftArm.sharedMesh = playerModelDefination.LeftArm;
            legPads.sharedMesh = playerModelDefination.LegPadMesh;
            // Bat and hair are plain renderers, so their meshes are assigned through the
            // MeshFilter rather than sharedMesh.
            bat.GetComponent<MeshFilter>().mesh = playerModelDefination.BatMesh;
            hair.GetComponent<MeshFilter>().mesh = playerModelDefination.Hair;
            allClothingLow_Batsman.material = playerModelDefination.LowerBodyMaterial;
            allBodyPartsLow_Batsman.material = playerModelDefination.LeftArmMaterial;
            allClothingLow_Bowler.material = playerModelDefination.LowerBodyMaterial;
            allBodyPartsLow_Bowler.material = playerModelDefination.LeftArmMaterial;
            faceLowPoly.material = playerModelDefination.FaceMaterial;
            // Weights are applied by position, so entry i of blendshapes must correspond to blend
            // shape i of the face mesh assigned above.
            for (int i = 0; i < playerModelDefination.blendshapes.Length; i++)
            {
                face.SetBlendShapeWeight(i, playerModelDefination.blendshapes[i].value);
            }
        }
        else
        {
            LowEndDevices_Batsman.GetComponent<Renderer>().material = playerModelDefination.LowEndDevices_Material;
            LowEndDevices_Bowler.GetComponent<Renderer>().material = playerModelDefination.LowEndDevices_Material;
            LowEndDevices_Keeper.GetComponent<Renderer>().material = playerModelDefination.LowEndDevices_Material;
        }
    }

    /// <summary>
    /// Shows the full-detail body for a role. It hides the demo ball and the low-poly parts,
    /// enables the parts shown for every role, then the switch toggles bat, helmet, leg pads, hair
    /// and gloves. The case labels are the PlayerRole constants; an unknown role stores the role
    /// but leaves those five parts as they were. On low-end builds the method only hides the ball
    /// and delegates to createLowEndDevicesRole.
    /// </summary>
    public void createHighPolyRole(string role)
    {
        hideDemoBallInHand();
        if (CustomBuildSettings.isForHighEndDevices)
        {
            isLowPoly = false;
            hideLowPoly();
            teeth.SetActive(true);
            upperBody.gameObject.SetActive(true);
            lowerBody.gameObject.SetActive(true);
            rightArm.gameObject.SetActive(true);
            leftArm.gameObject.SetActive(true);
            shoes.gameObject.SetActive(true);
            face.gameObject.SetActive(true);
            this.role = role;
            switch (role)
            {
                case "Batsman0":
                    bat.gameObject.SetActive(true);
                    helmet.gameObject.SetActive(true);
                    legPads.gameObject.SetActive(true);
                    hair.gameObject.SetActive(false);
                    gloves.gameObject.SetActive(true);
                    break;
                case "Bowler2":
                    bat.gameObject.SetActive(false);
                    helmet.gameObject.SetActive(false);
                    legPads.gameObject.SetActive(false);
                    hair.gameObject.SetActive(true);
                    gloves.gameObject.SetActive(false);
                    break;
                case "wicketkeeper4":
                    bat.gameObject.SetActive(false);
                    helmet.gameObject.SetActive(true);
                    legPads.gameObject.SetActive(true);
                    hair.gameObject.SetActive(false);
                    gloves.gameObject.SetActive(true);
                    break;
                // Same as Batsman0 except that hair is also shown.
                case "Runner1":
                    bat.gameObject.SetActive(true);
                    helmet.gameObject.SetActive(true);
                    legPads.gameObject.SetActive(true);
                    hair.gameObject.SetActive(true);
                    gloves.gameObject.SetActive(true);
                    break;
                // fielder3 and unAssigned get the same parts as Bowler2.
                case "fielder3":
                    bat.gameObject.SetActive(false);
                    helmet.gameObject.SetActive(false);
                    legPads.gameObject.SetActive(false);
                    hair.gameObject.SetActive(true);
                    gloves.gameObject.SetActive(false);
                    break;
                case "unAssigned":
                    bat.gameObject.SetActive(false);
                    helmet.gameObject.SetActive(false);
                    legPads.gameObject.SetActive(false);
                    hair.gameObject.SetActive(true);
                    gloves.gameObject.SetActive(false);
                    break;
            }
        }
        else
        {
            createLowEndDevicesRole(role);
        }
    }

    /// <summary>
    /// Activates one whole-body object. The batsman body is used for Batsman0 and Runner1, the
    /// keeper body for wicketkeeper4, and the bowler body for Bowler2, fielder3 and unAssigned. The
    /// bat is shown only with the batsman body. An unknown role is stored, but no object is
    /// toggled.
    /// </summary>
    public void createLowEndDevicesRole(string role)
    {
        this.role = role;
        switch (role)
        {
            case "Batsman0":
            case "Runner1":
                LowEndDevices_Keeper.SetActive(false);
                LowEndDevices_Bowler.SetActive(false);
                LowEndDevices_Batsman.SetActive(true);
                bat.gameObject.SetActive(true);
                break;
            case "Bowler2":
            case "fielder3":
            case "unAssigned":
                LowEndDevices_Batsman.SetActive(false);
                LowEndDevices_Keeper.SetActive(false);
                LowEndDevices_Bowler.SetActive(true);
                bat.gameObject.SetActive(false);
                break;
            case "wicketkeeper4":
                LowEndDevices_Batsman.SetActive(false);
                LowEndDevices_Bowler.SetActive(false);
                LowEndDevices_Keeper.SetActive(true);
                bat.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Reapplies the deRefrencedDefination held by AllModelDefinations.
    /// PlayerGOholder.resetPlayerPositions calls this for every pooled player between matches.
    /// </summary>
    public void deRefrenceLook()
    {
        createLook(AllModelDefinations.amd.deRefrencedDefination);
    }

    /// <summary>
    /// Polled one player per frame by PlayerGOholder.Update. On high-end builds it acts only while
    /// the currently shown face renderer is visible. It then goes low poly when the main camera is
    /// farther than LODdistance and back to high poly when it is not. Example: LODdistance 30,
    /// camera 45 away, high poly: createLowPoly runs once, and later polls at 45 do nothing because
    /// isLowPoly is now true. On low-end builds every poll reapplies the role through
    /// createHighPolyRole, which also hides the demo ball.
    /// </summary>
    public void refreshModel()
    {
        if (CustomBuildSettings.isForHighEndDevices)
        {
            // Renderer.isVisible is false when no camera rendered the renderer, so an off-screen
            // player keeps its current detail level.
            if (isLowPoly ? faceLowPoly.isVisible : face.isVisible)
            {
                if (Vector3.Distance(CamManager.cm.currentMainCamera.transform.position, base.transform.position) > LODdistance)
                {
                    if (!isLowPoly)
                    {
                        createLowPoly(role);
                    }
                }
                else if (isLowPoly)
                {
                    createHighPolyRole(role);
                }
            }
        }
        else
        {
            createHighPolyRole(role);
        }
    }

    /// <summary>
    /// Disables every high-detail part. The teeth are handled separately by the callers.
    /// </summary>
    private void hideHighPoly()
    {
        upperBody.gameObject.SetActive(false);
        lowerBody.gameObject.SetActive(false);
        rightArm.gameObject.SetActive(false);
        leftArm.gameObject.SetActive(false);
        shoes.gameObject.SetActive(false);
        face.gameObject.SetActive(false);
        bat.gameObject.SetActive(false);
        helmet.gameObject.SetActive(false);
        gloves.gameObject.SetActive(false);
        legPads.gameObject.SetActive(false);
        hair.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches a role to the merged low-detail meshes. It hides all high-poly parts, stops shadow
    /// receiving on the kept parts, shows the low face and hides the teeth. The switch then shows
    /// one clothing/body pair plus the role's bat, helmet or hair. Here unAssigned uses the batsman
    /// pair with bat and helmet, unlike createHighPolyRole, where it matches Bowler2. Low-end
    /// builds delegate to createLowEndDevicesRole.
    /// </summary>
    public void createLowPoly(string role)
    {
        hideDemoBallInHand();
        if (CustomBuildSettings.isForHighEndDevices)
        {
            hideHighPoly();
            isLowPoly = true;
            bat.receiveShadows = false;
            helmet.receiveShadows = false;
            hair.receiveShadows = false;
            allClothingLow_Batsman.receiveShadows = false;
            allBodyPartsLow_Batsman.receiveShadows = false;
            allClothingLow_Bowler.receiveShadows = false;
            allBodyPartsLow_Bowler.receiveShadows = false;
            faceLowPoly.gameObject.SetActive(true);
            teeth.SetActive(false);
            this.role = role;
            switch (role)
            {
                case "Runner1":
                case "Batsman0":
                case "unAssigned":
                    bat.gameObject.SetActive(true);
                    helmet.gameObject.SetActive(true);
                    hair.gameObject.SetActive(false);
                    allClothingLow_Batsman.gameObject.SetActive(true);
                    allBodyPartsLow_Batsman.gameObject.SetActive(true);
                    allClothingLow_Bowler.gameObject.SetActive(false);
                    allBodyPartsLow_Bowler.gameObject.SetActive(false);
                    break;
                case "wicketkeeper4":
                    bat.gameObject.SetActive(false);
                    helmet.gameObject.SetActive(true);
                    hair.gameObject.SetActive(false);
                    allClothingLow_Batsman.gameObject.SetActive(true);
                    allBodyPartsLow_Batsman.gameObject.SetActive(true);
                    allClothingLow_Bowler.gameObject.SetActive(false);
                    allBodyPartsLow_Bowler.gameObject.SetActive(false);
                    break;
                case "fielder3":
                case "Bowler2":
                    bat.gameObject.SetActive(false);
                    helmet.gameObject.SetActive(false);
                    hair.gameObject.SetActive(true);
                    allClothingLow_Bowler.gameObject.SetActive(true);
                    allBodyPartsLow_Bowler.gameObject.SetActive(true);
                    allClothingLow_Batsman.gameObject.SetActive(false);
                    allBodyPartsLow_Batsman.gameObject.SetActive(false);
                    break;
            }
        }
        else
        {
            createLowEndDevicesRole(role);
        }
    }

    private void hideLowPoly()
    {
        allClothingLow_Batsman.gameObject.SetActive(false);
        allBodyPartsLow_Batsman.gameObject.SetActive(false);
        allClothingLow_Bowler.gameObject.SetActive(false);
        allBodyPartsLow_Bowler.gameObject.SetActive(false);
        faceLowPoly.gameObject.SetActive(false);
    }

    /// <summary>
    /// TEST mode gets testMatchBallTex and any other mode gets oneDayBallTex. The texture is set
    /// before the ball object is activated.
    /// </summary>
    public void showDemoBallInHand()
    {
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            ballMat.mainTexture = testMatchBallTex;
        }
        else
        {
            ballMat.mainTexture = oneDayBallTex;
        }
        demoBallInHand.SetActive(true);
    }

    /// <summary>
    /// Also runs at the start of createHighPolyRole and createLowPoly, so any role or detail
    /// rebuild hides the ball.
    /// </summary>
    public void hideDemoBallInHand()
    {
        demoBallInHand.SetActive(false);
    }
}
