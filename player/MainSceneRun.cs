// MainScene's saved contents for a run: GameManager, the main camera (CameraCtrl, QTECamera) with its animated rig
// and OpeningAmin, the moving player root (RoleMoveCtrl) with "CameraIdelPoint", Map and its parents, RoadManager
// with the scene's two static road pieces, ParkourCtrl, the corner's PathMover, and the spawn pools the run uses.
// Built as Scenes builds the rest: inactive roots, fields set, then Scenes.Activate runs every Awake.
using PathologicalGames;
using UnityEngine;

public static class MainSceneRun
{
    const int GroundLayer = 10;
    const int MonsterHideLayer = 30;

    /// <summary>Builds the run's objects and hands back the main camera, which the story map also looks through.</summary>
    public static Camera Build()
    {
        // The player root moves forward; the hero's points, the camera rig and the camera's rest point ride on it.
        RoleMoveCtrl roleMove = Scenes.Make("PlayerParent").AddComponent<RoleMoveCtrl>();
        roleMove.playerPoint = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            roleMove.playerPoint[i] = Scenes.Make("PlayerPoint" + i, roleMove.gameObject).transform;
        }
        roleMove.playerPoint[1].localPosition = new Vector3(0, 0, -2.8f);
        roleMove.playerPoint[2].localPosition = new Vector3(1, 0, -1.5f);
        roleMove.groundLayerMask = 1 << GroundLayer;
        BoxCollider ground = Scenes.Make("Ground", roleMove.gameObject, GroundLayer).AddComponent<BoxCollider>();
        ground.transform.localPosition = new Vector3(0, -1, 0);
        ground.size = new Vector3(40, 0.1f, 400);
        Transform idlePoint = Scenes.Make("CameraIdelPoint", roleMove.gameObject).transform;
        idlePoint.localPosition = new Vector3(0, 8, -8);
        idlePoint.localEulerAngles = new Vector3(30, 0, 0);

        GameObject rig = Scenes.Make("CameraRig", roleMove.gameObject);
        Transform animTarget = Scenes.Make("AnimTarget", rig).transform;
        animTarget.localPosition = idlePoint.localPosition;
        animTarget.localEulerAngles = idlePoint.localEulerAngles;

        GameObject cameraObj = Scenes.Make("Main Camera");
        cameraObj.tag = "MainCamera";
        cameraObj.transform.localPosition = new Vector3(0, 0.32f, -9.71f);
        cameraObj.transform.localEulerAngles = new Vector3(-5, 180, 0);
        Camera camera = cameraObj.AddComponent<Camera>();
        roleMove.raycastCamera = camera;
        CameraCtrl cameraCtrl = cameraObj.AddComponent<CameraCtrl>();
        cameraCtrl.cameraAnim = rig.AddComponent<Animation>();
        rig.AddComponent<CameraAnimationEvent>();
        cameraCtrl.cameraAnimTransform = rig.transform;
        cameraCtrl.animTarget = animTarget;
        cameraCtrl.playerTarget = new[] { Scenes.Make("PlayerTarget", rig).transform };
        cameraCtrl.animParame = rig.AddComponent<AnimationParameter>();
        cameraCtrl.skyMat = Resources.Load<Material>("Skybox/sky");
        cameraCtrl.openingAmin = BuildOpening(cameraObj);
        QTECamera qteCamera = cameraObj.AddComponent<QTECamera>();
        qteCamera.mainCamera = cameraObj.transform;
        qteCamera.cameraFollow = new Vector3(0, 6, -8);
        qteCamera.enabled = false;

        PathMover cornerMove = Scenes.Make("CornerMover").AddComponent<PathMover>();
        cornerMove.myTransform = cornerMove.transform;

        GameManager gameManager = Scenes.Make("GameManager").AddComponent<GameManager>();
        gameManager.mainCamera = cameraCtrl;
        gameManager.playerParent = roleMove.transform;
        gameManager.cornerMove = cornerMove;
        gameManager.QTECamera = qteCamera;

        Map map = Scenes.Make("Map").AddComponent<Map>();
        map.mapParent = Scenes.Make("MapParent").transform;
        map.CurveRoadParent = Scenes.Make("CurveRoadParent").transform;
        map.CurveRoadParent.position = new Vector3(500, 0, 0);
        map.itemPa = Scenes.Make("ItemParent");
        map.monsterPa = Scenes.Make("MonsterParent");

        // Scene 1's road is laid in the scene; later pieces come from the Map pool.
        RoadManager roads = Scenes.Make("RoadManager").AddComponent<RoadManager>();
        roads.mapParent = Scenes.Make("RoadParent").transform;
        roads.staticRoads = new RoadCtrl[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject piece = Object.Instantiate(Resources.Load<GameObject>("MainGame/Map/scene_city_0" + (i + 1)), roads.mapParent);
            piece.transform.position = new Vector3(0, 0, 60 * (i - 1));
            roads.staticRoads[i] = piece.GetComponent<RoadCtrl>();
            roads.currentRoads.Add(roads.staticRoads[i]);
        }
        roads.lastRoad = roads.staticRoads[1];

        Scenes.Make("ParkourCtrl").AddComponent<ParkourCtrl>().hitMask = 1 << MonsterHideLayer;

        GameObject pools = Scenes.Make("Pools");
        Pool(pools, "Map", "MainGame/Map/");
        Pool(pools, "CurveRoadPool", "MainGame/Map/");
        Pool(pools, "Prop", "MainGame/Item/");
        Pool(pools, "Monster", "MainGame/Monster/");
        Pool(pools, "Effect", "NewEffect/");
        Pool(pools, "QTETrigger", "MainGame/QTE/");
        Pool(pools, "QTEPropCreater", "MainGame/QTE/");
        Pool(pools, "NumEff", "MainGame/NumEff/");
        return camera;
    }

    static void Pool(GameObject parent, string name, string prefabPath)
    {
        SpawnPool pool = Scenes.Make(name, parent).AddComponent<SpawnPool>();
        pool.poolName = name;
        pool.prefabPath = prefabPath;
    }

    /// <summary>
    /// The run's opening: four cameras (the first three drawn into UI textures), the four screen parts that slide
    /// in, the white flash, the black cover, the "GO" sprite and the three beats. Hidden until StartAnim.
    /// </summary>
    static OpeningAmin BuildOpening(GameObject parent)
    {
        OpeningAmin opening = Scenes.Make("OpeningAnim", parent).AddComponent<OpeningAmin>();
        GameObject go = opening.gameObject;
        opening.openingAnim = go.AddComponent<Animation>();
        opening.cameras = new Camera[4];
        for (int i = 0; i < 4; i++)
        {
            opening.cameras[i] = Scenes.Make("OpeningCamera" + i, go).AddComponent<Camera>();
        }
        opening.centerCameraAnim = opening.cameras[2].gameObject.AddComponent<Animation>();
        opening.uiTexs = new UITexture[3];
        for (int i = 0; i < 3; i++)
        {
            opening.uiTexs[i] = Scenes.Make("OpeningTexture" + i, go).AddComponent<UITexture>();
        }
        opening.leftTop = Scenes.Make("LeftTop", Scenes.Make("Top", go)).transform;
        opening.rightTop = Scenes.Make("RightTop", go).transform;
        opening.center = Scenes.Make("Center", go).transform;
        opening.bottom = Scenes.Make("Bottom", go).transform;
        opening.whiteEnd = Scenes.Make("WhiteEnd", go);
        opening.blackSprite = Scenes.Make("BlackSprite", go).AddComponent<UISprite>();
        opening.goAnimSprite = Scenes.Make("GoSprite", go).AddComponent<UISprite>();
        opening.daDaDas = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            opening.daDaDas[i] = Scenes.Make("DaDaDa" + i, go);
        }
        go.SetActive(false);
        return opening;
    }
}
