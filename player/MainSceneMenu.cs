// MainScene's saved contents for the menu: "UI Root", the managers the client code finds by Awake and Find,
// the message handler controllers (active before MessageHandlerManager's Awake), Guidance, SelectLevel,
// RoleModPa, TempLocalData and the scene's decorating components; MainSceneRun adds the run's objects.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>How many level markers SelectLevel holds on the story map: one per story level (BattleScene type 1).</summary>
    const int LevelMarkers = 4;

    /// <summary>
    /// Builds the menu scene's objects in dependency order: a component can only be given objects
    /// that already exist. Activate runs once everything is in place, including the run's objects
    /// from MainSceneRun.
    /// </summary>
    static void BuildMainScene()
    {
        GameObject uiRoot = Make("UI Root", null, 15);
        uiRoot.AddComponent<UIRoot>();
        Camera uiCamera = Make("Camera", uiRoot, 15).AddComponent<Camera>();
        uiCamera.gameObject.AddComponent<UICamera>();
        GameObject inGameCtrl = Make("InGameCtrl", uiRoot, 15);

        // The handler controllers are made before MessageHandlerManager so they already exist when
        // its Awake runs, as the header requires.
        GameObject handlers = Make("MessageHandlers");
        handlers.AddComponent<PlayerMessageHandler>();
        handlers.AddComponent<MallMessageHandler>();
        handlers.AddComponent<GameMessageHandler>();
        handlers.AddComponent<RoleMessageHandler>();
        handlers.AddComponent<ItemBagMessageHandler>();
        handlers.AddComponent<TaskMessageHandler>();
        handlers.AddComponent<VIPMessageHandler>();
        handlers.AddComponent<RankingMessageHandler>();
        Make("MessageHandlerManager").AddComponent<MessageHandlerManager>();
        Make("UIManager").AddComponent<UIManager>();
        Make("TempLocalData").AddComponent<TempLocalData>();

        MainScene mainScene = Make("MainScene").AddComponent<MainScene>();
        mainScene.NpcObjs = Make("NpcObjs", mainScene.gameObject);
        mainScene.mapObs = new[] { Make("scene_city_01", mainScene.gameObject), Make("scene_city_02", mainScene.gameObject) };
        // Both city maps start inactive. Water and Billboard go under the first map, Buildings
        // under the second.
        foreach (GameObject map in mainScene.mapObs) map.SetActive(false);

        Guidance guidance = Make("Guidance").AddComponent<Guidance>();
        GameObject guidanceCamera = Make("GuidanceCamera", uiRoot, 17);
        guidanceCamera.AddComponent<Camera>();
        guidance.guidanceCamera = guidanceCamera.AddComponent<UICamera>();
        guidance.InGameCtrlObj = inGameCtrl;

        SelectLevel selectLevel = Make("SelectLevel").AddComponent<SelectLevel>();
        selectLevel.uiCamera = uiCamera;
        selectLevel.cameraTargetPos = Make("CameraTargetPos", selectLevel.gameObject).transform;
        selectLevel.cameraTargetPos.position = new Vector3(0, 30, -20);
        selectLevel.target_3dPos = new Transform[LevelMarkers];
        // Markers zigzag across x and step 10 along z: Level_1 (-3,0,0), Level_2 (3,0,10), Level_3
        // (-3,0,20), Level_4 (3,0,30).
        for (int i = 0; i < LevelMarkers; i++)
        {
            selectLevel.target_3dPos[i] = Make("Level_" + (i + 1), selectLevel.gameObject).transform;
            selectLevel.target_3dPos[i].position = new Vector3((i % 2) * 6 - 3, 0, i * 10);
        }

        GameObject roleModPa = Make("RoleModPa", null, 8);
        GameObject characterCamera = Make("CharacterCamera");
        characterCamera.AddComponent<Camera>();
        MainSceneCameraCtrl characterCameraCtrl = characterCamera.AddComponent<MainSceneCameraCtrl>();
        // The controller drives the Camera on its own object, and it orbits RoleModPa.
        characterCameraCtrl.mainCamera = characterCamera.GetComponent<Camera>();
        characterCameraCtrl.roateTarget = roleModPa.transform;
        characterCameraCtrl.targetTr = Make("CharacterZoomPoint", roleModPa).transform;
        characterCameraCtrl.minCameraHight = 0.5f;
        characterCameraCtrl.maxCamerHight = 2f;
        Make("DragCharacter", uiRoot, 15).AddComponent<BoxCollider>().gameObject.AddComponent<DargMove>();
        Make("Sun").AddComponent<LightRoate>();
        Make("Water", mainScene.mapObs[0]).AddComponent<Renderer>().gameObject.AddComponent<WaterSimple>();
        UV_Anim billboard = Make("Billboard", mainScene.mapObs[0]).AddComponent<Renderer>().gameObject.AddComponent<UV_Anim>();
        billboard.countX = 4;
        billboard.countY = 2;
        Make("Buildings", mainScene.mapObs[1]).AddComponent<MeshLightmapSetting>().lightmapIndex = 0;
        GameObject npc = Make("Npc", mainScene.NpcObjs);
        AnimSpeed npcSpeed = npc.AddComponent<AnimSpeed>();
        // The same Animation component feeds both AnimSpeed and SwitchAnimation below.
        npcSpeed.anim = npc.AddComponent<Animation>();
        npcSpeed.animName = "idle";
        npcSpeed.speed = 1f;
        npc.AddComponent<SwitchAnimation>().mainCharAnimation = npcSpeed.anim;
        // SelectLevel's map camera is whatever MainSceneRun.Build returns, so the run's objects
        // are built after SelectLevel exists.
        selectLevel.mapCamera = MainSceneRun.Build();
        Activate();
    }
}
