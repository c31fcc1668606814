// The developer scenes, kept for their code and opened with `--scene NAME`: 2 = ServerTest (the server console
// panel, with TempLocalData saving), 3 = BezierTest (BezierMover on the corner path, CameraPath's camera curve),
// 4 = Opening (MediaController: the opening movie, then MainScene).
using UnityEngine;

public static partial class Scenes
{
    static void RegisterDevScenes()
    {
        EngineHost.RegisterScene(2, names[2], BuildServerTest);
        EngineHost.RegisterScene(3, names[3], BuildBezierTest);
        EngineHost.RegisterScene(4, names[4], BuildOpening);
    }

    static void BuildServerTest()
    {
        Make("ServerTest").AddComponent<ServerTest>();
        Make("TempLocalData").AddComponent<TempLocalData>();
        Activate();
    }

    static void BuildBezierTest()
    {
        // NormalGame's constructor, which BezierMover.Start runs, places RoleMoveCtrl's player root,
        // and the Role it builds reads Guidance.instance.
        Make("PlayerParent").AddComponent<RoleMoveCtrl>();
        Guidance guidance = Make("Guidance").AddComponent<Guidance>();
        guidance.InGameCtrlObj = Make("InGameCtrl", guidance.gameObject);
        GameObject guidanceCamera = Make("GuidanceCamera", guidance.gameObject);
        guidanceCamera.AddComponent<Camera>();
        guidance.guidanceCamera = guidanceCamera.AddComponent<UICamera>();
        PathDatas path = Make("Path").AddComponent<PathDatas>();
        path.pathTransform = path.transform;
        path.pathPoints.AddRange(new[] { Vector3.zero, new Vector3(0, 0, 20), new Vector3(10, 0, 30), new Vector3(30, 0, 30) });
        path.pointsDistance.AddRange(new[] { 20f, 14.14f, 20f, 0f });
        path.cameraEulerAngles.AddRange(new[] { 0f, 45f, 90f, 90f });
        GameObject mover = Make("Mover");
        GameObject role = Make("Role", mover);
        BezierMover bezier = role.AddComponent<BezierMover>();
        bezier.myTransform = mover.transform;
        bezier.roleAnim = role.AddComponent<Animation>();

        GameObject cameraObj = Make("Main Camera");
        cameraObj.AddComponent<Camera>();
        CameraPath cameraPath = cameraObj.AddComponent<CameraPath>();
        cameraPath.line = cameraObj.AddComponent<LineRenderer>();
        cameraPath.test1 = Point("Test1", new Vector3(0, 10, 10));
        cameraPath.test2 = Point("Test2", new Vector3(10, 10, 30));
        cameraPath.target = Point("CameraTarget", new Vector3(20, 6, 40));
        cameraPath.lookTarget = mover.transform;
        cameraPath.time = 3;
        Activate();
    }

    static Transform Point(string name, Vector3 position)
    {
        Transform t = Make(name).transform;
        t.position = position;
        return t;
    }

    static void BuildOpening()
    {
        Make("MediaController").AddComponent<MediaController>();
        Activate();
    }
}
